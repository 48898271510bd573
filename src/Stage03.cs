/*
 * Runs a stage with three parts. A battery-powered doll arm yields a key, a piece-swapping puzzle
 * combined with a rotating ball opens a wall drawer, and a key-opened door ends in IClear.
 * Batteries are inserted one at a time, or merged into a pair item when both are picked up before
 * either is inserted. Either path plays the doll arm animation, and DollAnimaFinish then sets the
 * key's collider flag. Puzzle state lives in ispieceups and pieceindexs, and BallRotateCheck
 * compares them with walllock_answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;
using UI;

public class Stage03 : BaseGameManager
{
	[SerializeField] private Item	item;
	[SerializeField, Malee.Reorderable] private BgObjEventList pieces;
	[SerializeField] private BgObjEvent veil;
	[SerializeField, Malee.Reorderable] private GameObjectList shelfdrawers;
	[SerializeField, Malee.Reorderable] private BgObjEventList bgpieces;
	[SerializeField] private BallRotate ball;
	[SerializeField, Malee.Reorderable] private SpriteRenderList batterys;
	[SerializeField] private Animation dollarm;
	[SerializeField] private Animation door;
	/// <summary>
	/// Maps each slot to the piece in it and is swapped by OnPiece. The drawer opens only when it
	/// equals {2, 0, 1} while the ball is at 180.
	/// </summary>
	private List<int> pieceindexs			= new List<int>(){0, 1, 2};
	private List<int> walllock_answer		= new List<int>(){2, 0, 1};
	private StageBehavior stagebehavior;
	/// <summary>
	/// At most one entry is true, marking the piece currently raised for swapping.
	/// </summary>
	private List<bool> ispieceups			= new List<bool>(){false, false, false};
	
	[System.Serializable]
	public class Item
	{
		public BgObjEventList batterys;
		public BgObjEvent piece;
		public BgObjEvent key;	
	}
	
	// Use this for initialization
	protected override IEnumerator IInit()
	{
		yield return base.IInit();
		BgMove("1F_受付", "受付");
		GetToolBar.SetLocation();
		stagebehavior = gameObject.GetComponent<StageBehavior>();
		stagebehavior.Init(this);
		if(fadetime > 0 && clearanima)GetClear.FadeInit(fadetime, GetClear.EventStart);
		GetClear.OnShow += IClean;
		OnBgShowEvent += (bgtag) => this.OnBgShow(bgtag);
		OnBgCloseEvent += (bgtag) => this.OnBgClose(bgtag);
		SetItem();
		ball.OnCheck += this.BallRotateCheck;
	}
	
	protected override IEnumerator IFadeEnd()
	{
		EventLock(ToolBarType.All, true);
		yield return base.IFadeEnd();
		yield return TextWindowEventShow(st_leveltag, "イベント開始");
		EventLock(ToolBarType.All, false);
	}
	
	private IEnumerator IClean(System.Action action)
	{
		yield return IDustClean();
		yield return null;
		if(action != null)action();
	}
	
	private IEnumerator IClear()
	{
		AudioController.StopMusic(1f);
		yield return CoroutineCommon.Wait(0.5f);
		EventLock(ToolBarType.All, true);
		AllBgUpClose();
		GetUpScreen.AllClose(false);
		EventLock(ToolBarType.All, true);
		if(Singleton<AdManager>.Instance != null)Singleton<AdManager>.Instance.BannerHide(string.Empty);
		yield return null;
		if(fadetime > 0 && clearanima)GetClear.FadeStart();
		else GetClear.EventStart();
	}
	
	protected override void BgMovedEvent(string bgtag)
	{
		base.BgMovedEvent(bgtag);
	}
	
	private void OnBgShow(string bgtag)
	{
		
	}
	
	private void OnBgClose(string bgtag)
	{
		
	}
	
	private void SetItem()
	{
		
	}
	
	/// <summary>
	/// st3_battery_set is checked first, so once a battery is in the doll, every pickup yields a
	/// single battery. Otherwise the first pickup sets st3_battery_get and yields a single. A
	/// second pickup while that flag is set yields the pair item and removes both singles. Example:
	/// take A, then take B without inserting; the second call hits the middle branch.
	/// </summary>
	public void OnGetBattery(int index)
	{
		string itemname = index == 0 ? "電池A" : "電池B";
		item.batterys[index].IsActive = false;
		if(Session.GetBool("st3_battery_set"))
		{
			GetItem.ItemGet("item_3_battery_01", itemname, true);
			GetUpScreen.Show(itemname);
		}
		else if(Session.GetBool("st3_battery_get"))
		{
			GetItem.ItemGet("item_3_battery_02", "電池2本", true);
			GetUpScreen.Show("電池2本");
			GetItem.ItemUsed("電池A", "電池B");
			GetUpScreen.RemoveUpObj("電池A", "電池B");
		}
		else
		{
			Session.SetBool("st3_battery_get", true);
			GetItem.ItemGet("item_3_battery_01", itemname, true);
			GetUpScreen.Show(itemname);
		}
	}
	
	public void OnUseBattery()
	{
		if(Session.GetBool("電池A") || Session.GetBool("電池B"))
		{
			// Battery A is used first when both single flags are set.
			string itemname = Session.GetBool("電池A") ? "電池A" : "電池B";
			if(!batterys[0].enabled)
			{
				batterys[0].enabled = true;
				GetItem.ItemUsed(itemname);
				GetUpScreen.RemoveUpObj(itemname);
				TextWindowShow_Stage("電池を一つ入れる");
			}
			else if(batterys[0].enabled)
			{
				batterys[1].enabled = true;
				GetItem.ItemUsed(itemname);
				GetUpScreen.RemoveUpObj(itemname);
			}
			// The first single insertion only records st3_battery_set. The second insertion finds
			// it set and starts the arm animation without re-enabling renderers.
			if(Session.GetBool("st3_battery_set"))
			{
				StartCoroutine(IDollAnimaStart(false));
			}
			else
			{
				Session.SetBool("st3_battery_set", true);
			}
		}
		else if(Session.GetBool("電池2本"))
		{
			GetItem.ItemUsed("電池2本");
			GetUpScreen.RemoveUpObj("電池2本");
			StartCoroutine(IDollAnimaStart(true));
		}
	}
	
	private IEnumerator IDollAnimaStart(bool istwo)
	{
		EventLock(true, true);
		// Only the pair path enables the renderers here, one every 0.5 s.
		if(istwo)
		{
			for(int i=0; i<batterys.Count; i++)
			{
				batterys[i].enabled = true;
				yield return CoroutineCommon.Wait(0.5f);
			}
		}
		yield return CoroutineCommon.Wait(0.5f);
		OnBgUpClose();
		dollarm.Play();
	}
	
	public void DollAnimaFinish()
	{
		StartCoroutine(IDollAnimaFinish());
	}
	
	private IEnumerator IDollAnimaFinish()
	{
		yield return CoroutineCommon.Wait(0.5f);
		yield return TextWindowEventShow_Stage("電池を二つ入れる");
		EventLock(true, true);
		item.key.IsColl = true;
		yield return null;
		EventLock(false, true);
	}
	
	public void OnGetPiece()
	{
		item.piece.IsActive = false;
		GetItem.ItemGet("item_3_ornament", "ピース", true);
		GetUpScreen.Show("ピース");
	}
	
	public void OnVeil()
	{
		veil.IsActive = false;
	}
	
	public void OnUsePiece()
	{
		if(Session.GetBool("ピース"))
		{
			for(int i=0; i<pieces.Count; i++)
			{
				pieces[i].IsActive = i == 1;
			}
			GetItem.ItemUsed("ピース");
			GetUpScreen.RemoveUpObj("ピース");
		}
	}
	
	public void OnGetKey()
	{
		item.key.IsActive = false;
		GetItem.ItemGet("item_3_key", "鍵", true);
		GetUpScreen.Show("鍵");
	}
	
	public void OnShelf()
	{
		if(Session.GetBool("st3_shelf_ok"))
		{
			stagebehavior.OnBg03_WallDrawer();
		}
	}
	
	/// <summary>
	/// There are three cases. With no piece raised, the tapped piece rises. Tapping the raised
	/// piece lowers it one unit. Tapping another piece swaps the two, and the tapped piece takes
	/// the raised one's lowered position. Example: from {0,1,2}, raise 0 and tap 2 to get {2,1,0}.
	/// Then raise 1 and tap 2 to get {2,0,1}.
	/// </summary>
	public void OnPiece(int index)
	{
		int upnum = -1;
		for(int i=0; i<ispieceups.Count; i++)
		{
			if(ispieceups[i])
			{
				upnum = i;
				break;
			}
		}
		if(upnum == -1)
		{
			EventLock(true, true);
			ispieceups[index] = true;
			StartCoroutine(IPiecePopup(index));
		}
		else if(ispieceups[index])
		{
			ispieceups[index] = false;
			Vector3 pos = bgpieces[index].Position;
			pos += Vector3.down;
			bgpieces[index].Position = pos;
		}
		else
		{
			for(int i=0; i<ispieceups.Count; i++)
			{
				ispieceups[i] = false;
			}
			Vector3 inittarget = bgpieces[upnum].Position + Vector3.down;
			Vector3 targetpos = bgpieces[index].Position;
			bgpieces[index].Position = inittarget;
			bgpieces[upnum].Position = targetpos;
			int cnt = pieceindexs[index];
			pieceindexs[index] = pieceindexs[upnum];
			pieceindexs[upnum] = cnt;
			// Each swap rechecks the lock with the ball's current angle, so the rotation and the
			// piece order can be finished in either order.
			BallRotateCheck(ball.angle_z);
		}
	}
	
	private void BallRotateCheck(float value)
	{
		// Absolute value, then floor, so -180.x and 180.x both count as 180.
		int valueInt = Mathf.FloorToInt(Mathf.Abs(value));
		// Only a floored angle of exactly 180 passes; for example, 179.9 floors to 179 and fails.
		if(valueInt == 180 && MyExtention.ListEqual<int>(pieceindexs, walllock_answer))
		{
			Session.SetBool("st3_shelf_ok", true);
			EventLock(true, true);
			StartCoroutine(IWallDrawerOpen());
		}
	}
	
	private IEnumerator IPiecePopup(int index)
	{
		Vector3 target = bgpieces[index].Position + Vector3.up;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while(diff <= interval)
		{
			Vector3 temppos = bgpieces[index].Position;
			temppos = Vector3.Lerp(temppos, target, diff / interval);
			yield return null;
			diff = Time.timeSinceLevelLoad - starttime;
		}
		// Places the piece one unit above its start, then releases the lock taken in OnPiece.
		bgpieces[index].Position = target;
		yield return null;
		EventLock(false, true);
	}
	
	private IEnumerator IWallDrawerOpen()
	{
		Session.SetBool("st3_shelf_ok", true);
		yield return CoroutineCommon.Wait(0.5f);
		for(int i=0; i<shelfdrawers.Count; i++)
		{
			shelfdrawers[i].SetActive(false);
		}
		yield return CoroutineCommon.Wait(0.5f);
		stagebehavior.OnBg03_WallDrawer();
		yield return null;
		EventLock(false, true);
	}
	
	/// <summary>
	/// An open text window is closed before the door sequence starts.
	/// </summary>
	public void OnUseKey()
	{
		if(Session.GetBool("鍵"))
		{
			if(GetTextWindow.IsActive)
			{
				GetTextWindow.OnClose();
			}
			StartCoroutine(IDoorOpen());
		}
		else
		{
			TextWindowShow_Stage("ロック");
		}
	}
	private IEnumerator IDoorOpen()
	{
		AudioController.Play("lock_open");
		EventLock(true, true);
		yield return CoroutineCommon.Wait(0.5f);
		yield return IInputSerif(true);
		EventLock(ToolBarType.All, true);
		yield return null;
		yield return CoroutineCommon.Wait(0.5f);
		AudioController.Play("door");
		door.Play();
	}
	
	public void DoorAnimaFinish()
	{
		StartCoroutine(IClear());
	}
}
