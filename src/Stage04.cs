/*
 * Runs a stage with three locks on progress. The smartphone's light reveals a seating chart on a
 * chair, a SpriteLock opens a wooden shelf, and a ColorLock opens the door whose animation finish
 * leads to IClear. IInit moves to the starting background, wires the background and lock events,
 * and registers the clear-screen cleanup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;
using SpriteModule;
using UI;

public class Stage04 : BaseGameManager
{
	[SerializeField] private Item item;
	[SerializeField] private SmartPhone smartphone;
	[SerializeField] private BgObjEvent seating_chart;
	[SerializeField] private SpriteLock shelf_lock;
	[SerializeField] private ColorLock door_lock;
	[SerializeField] private Animation door;
	/// <summary>
	/// The shelf answer is matched as a set of values, while the door answer is compared with
	/// MyExtention.ListEqual.
	/// </summary>
	private List<int> shelflock_answer		= new List<int>(){2, 3, 5};
	private List<int> doorlock_answer		= new List<int>(){0, 4, 3};
	private StageBehavior stagebehavior;
	
	[System.Serializable]
	public class Item
	{
		[Malee.Reorderable]
		public BgObjEventList smartphones;
		public BgObjEvent seating_chart;
		public BgObjEvent cosmetics;
		public BgObjEvent stepladder;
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
		shelf_lock.OnCheck += this.ShelfLockCheck;
		door_lock.OnCheck += DoorLockCheck;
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
		// Leaving the chair view hides the chart again, so until it is taken, it must be revealed
		// with the light on at each visit.
		if(bgtag == "控室の椅子")
		{
			seating_chart.IsActive = false;
		}
	}
	
	private void SetItem()
	{
		
	}
	
	public void OnGetSmartPhone()
	{
		// Every phone placement in the scene is hidden once the phone is taken.
		for(int i=0; i<item.smartphones.Count; i++)
		{
			item.smartphones[i].IsActive = false;
		}
		GetItem.ItemGet("item_4_smartphone", "スマホ", true);
		GetUpScreen.Show("スマホ");
	}
	
	public void OnChair()
	{
		// Revealing the chart needs both the phone's Session flag and its light on. Otherwise, the
		// message shows only while the chart is hidden and not yet taken.
		if(Session.GetBool("スマホ") && smartphone.IsLight)
		{
			GetTextWindow.OnClose();
			if(!seating_chart.IsActive)
			{
				seating_chart.IsActive = true;
			}
		}
		else if(!seating_chart.IsActive && item.seating_chart.IsActive)
		{
			TextWindowShow_Stage("見えない");
		}
	}
	
	public void OnGetSeatingChart()
	{
		item.seating_chart.IsActive = false;
		GetItem.ItemGet("item_4_seating_chart", "座席表", true);
		GetUpScreen.Show("座席表");
	}
	
	/// <summary>
	/// Passes when every answer value appears somewhere in values, in any order. Example: {5, 2, 3}
	/// passes, while {2, 3, 4} stops at 5 with iscolor false.
	/// </summary>
	private void ShelfLockCheck(List<int> values)
	{
		bool iscolor = true;
		for(int i=0; i<shelflock_answer.Count; i++)
		{
			for(int j=0; j<values.Count; j++)
			{
				if(shelflock_answer[i] == values[j])
				{
					iscolor = true;
					break;
				}
				else iscolor = false;
			}
			if(!iscolor)break;
		}
		if(iscolor)
		{
			shelf_lock.IsAnswer = true;
			// Events are locked here before IShelfOpen starts, and IShelfOpen locks them again
			// after the up view closes.
			EventLock(true, true);
			StartCoroutine(IShelfOpen());
		}
	}
	
	private IEnumerator IShelfOpen()
	{
		AudioController.Play("lock_open");
		yield return CoroutineCommon.Wait(0.5f);
		yield return IInputSerif(true);
		OnBgUpClose();
		EventLock(true, true);
		yield return CoroutineCommon.Wait(0.5f);
		stagebehavior.OnBg03_WoodShelf();
		yield return null;
		EventLock(false, true);
	}

	public void OnBg03_Shelf()
	{
		// Goes straight to the shelf once solved, and otherwise shows the lock close-up.
		if(shelf_lock.IsAnswer)
		{
			stagebehavior.OnBg03_WoodShelf();
		}
		else{
			stagebehavior.OnBgUpShow("廊下Aの棚のロック");
		}
	}

	public void OnGetCosmetics()
	{
		item.cosmetics.IsActive = false;
		GetItem.ItemGet("item_4_cosmetics", "コスメ", true);
		GetUpScreen.Show("コスメ");
	}

	private void DoorLockCheck(List<int> values)
	{
		if(MyExtention.ListEqual<int>(values, doorlock_answer))
		{
			door_lock.IsAnswer = true;
			StartCoroutine(IDoorOpen());
		}
	}
	
	/// <summary>
	/// Events stay locked after the door plays, and DoorAnimaFinish continues into IClear.
	/// </summary>
	private IEnumerator IDoorOpen()
	{
		AudioController.Play("lock_open");
		EventLock(true, true);
		yield return CoroutineCommon.Wait(0.5f);
		yield return IInputSerif(true);
		EventLock(ToolBarType.All, true);
		yield return null;
		OnBgUpClose();
		yield return CoroutineCommon.Wait(0.5f);
		AudioController.Play("door");
		door.Play();
	}
	
	public void DoorAnimaFinish()
	{
		StartCoroutine(IClear());
	}
}
