/*
 * Runs one escape stage. IInit moves to the starting background, hooks the background show and
 * close events and both Text3DLock checks, and re-applies pickups stored in BlackBord. Each pickup
 * hides its scene object before adding the item. Solving picture_lock opens the painting drawer,
 * which plays the drainage tween while that item remains. Solving door_lock plays the door
 * animation, and its finish callback DoorAnimaFinish starts IClear.
 */
using UnityEngine;
using System.Collections;
using EscapeSystem;
using SpriteModule;
using UI;

public class Stage02 : BaseGameManager
{
	[SerializeField] private Item	item;
	[SerializeField] private SpriteGroupTweenAlpha digicame_dirt;
	[SerializeField] private EscapeSystem.UpObjEvent water_drainage;
	[SerializeField] private Text3DLock picture_lock;
	[SerializeField] private Text3DLock door_lock;
	[SerializeField] private Animation door;
	/// <summary>
	/// Lock input is compared to these answers by exact string equality, so case and length must
	/// match.
	/// </summary>
	private string picturelock_answer	= "624";
	private string doorlock_answer		= "WING";
	private StageBehavior stagebehavior;

	[System.Serializable]
	public class Item
	{
		public EscapeSystem.BgObjEvent cloth;
		public EscapeSystem.BgObjEvent digicame;
		public EscapeSystem.BgObjEvent envelope;
		public TweenExtension.TweenObject water_drainage;
	}

	// Use this for initialization
	protected override IEnumerator IInit()
	{
		yield return base.IInit();
		BgMove("1F_廊下A", "廊下A");
		GetToolBar.SetLocation();
		stagebehavior = gameObject.GetComponent<StageBehavior>();
		stagebehavior.Init(this);
		// With a positive fadetime and clearanima set, the clear screen gets a fade, and IClear
		// repeats this check to choose FadeStart or EventStart.
		if(fadetime > 0 && clearanima)GetClear.FadeInit(fadetime, GetClear.EventStart);
		GetClear.OnShow += IClean;
		OnBgShowEvent += (bgtag) => this.OnBgShow(bgtag);
		OnBgCloseEvent += (bgtag) => this.OnBgClose(bgtag);
		SetItem();
		picture_lock.OnCheck += PictureLockCheck;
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
		// Leaving the painting view while the drainage item is still present clears its collider
		// flag and rewinds its tween, so the next drawer opening replays it from the start.
		if(bgtag == "廊下Aの絵画" && item.water_drainage.IsActive)
		{
			item.water_drainage.IsColl = false;
			item.water_drainage.ResetToBeginning();
		}
	}

	private void SetItem()
	{
		// Restores saved pickups without sound and without opening the up view, unlike the OnGet
		// handlers.
		if(BlackBord.GetBool("digicame_get"))
		{
			GetDigiCame(false);
		}

		if(BlackBord.GetBool("envelope_get"))
		{
			GetEnvelope(false);
		}
	}

	public void OnGetCloth()
	{
		item.cloth.IsActive = false;
		GetItem.ItemGet("item_2_cloth", "ハンカチ", true);
		GetUpScreen.Show("ハンカチ");
	}

	private void GetDigiCame(bool issound)
	{
		item.digicame.IsActive = false;
		GetItem.ItemGet("item_2_dirt", "デジカメ", issound);
	}

	public void OnGetDigiCame()
	{
		GetDigiCame(true);
		GetUpScreen.Show("デジカメ");
	}

	public void OnUseCloth()
	{
		// Does nothing unless the Session flag for the cloth item is set.
		if(!Session.GetBool("ハンカチ"))return;
		EventLock(true, true);
		GetItem.ItemUsed("ハンカチ");
		GetUpScreen.RemoveUpObj("ハンカチ");
		AudioController.Play("st_2_cloth");
		digicame_dirt.Play();
	}

	public void DigiCameTweenFinish()
	{
		StartCoroutine(IDigiCameTweenFinish());
	}

	/// <summary>
	/// Waits 0.5 s, swaps the camera's inventory texture to item_2_camera, shows the stage text,
	/// then locks events and unlocks them on the next frame.
	/// </summary>
	private IEnumerator IDigiCameTweenFinish()
	{
		yield return CoroutineCommon.Wait(0.5f);
		GetItem.ItemTexChange("item_2_camera", "デジカメ");
		yield return TextWindowEventShow_Stage("カメラの汚れを取る");
		EventLock(true, true);
		yield return null;
		EventLock(false, true);
	}
	
	private void GetEnvelope(bool issound)
	{
		item.envelope.IsActive = false;
		GetItem.ItemGet("item_2_envelope_01", "ご祝儀袋", issound);
	}

	public void OnGetEnvelope()
	{
		GetEnvelope(true);
		GetUpScreen.Show("ご祝儀袋");
	}

	public void OnGetWaterDrainage()
	{
		item.water_drainage.IsActive = false;
		GetItem.ItemGet("item_2_water_drainage", "水引", true);
		GetUpScreen.Show("水引");
	}

	public void OnUseWaterDrainage()
	{
		// If the drainage item is held, it is attached: the drainage sprite renders, the envelope
		// texture changes and the item is consumed. After that, later uses only open the envelope
		// close-up.
		if(Session.GetBool("水引"))
		{
			water_drainage.IsRender = true;
			GetUpScreen.Show("ご祝儀袋");
			GetItem.ItemTexChange("item_2_envelope_02", "ご祝儀袋");
			GetItem.ItemUsed("水引");
			GetUpScreen.RemoveUpObj("水引");
		}
		else if(water_drainage.IsRender)
		{
			GetUpScreen.Show("ご祝儀袋のアップ");
		}
	}

	private void PictureLockCheck(string value)
	{
		if(value == picturelock_answer)
		{
			picture_lock.IsAnswer = true;
			StartCoroutine(IPictureDrawerOpen());
		}
	}

	/// <summary>
	/// The order matters here: the input dialog finishes, the up view closes, and after 0.5 s
	/// OnPictureDrawer runs, which now sees IsAnswer as true.
	/// </summary>
	private IEnumerator IPictureDrawerOpen()
	{
		AudioController.Play("lock_open");
		EventLock(true, true);
		yield return CoroutineCommon.Wait(0.5f);
		yield return IInputSerif(true);
		EventLock(true, true);
		yield return null;
		OnBgUpClose();
		yield return CoroutineCommon.Wait(0.5f);
		OnPictureDrawer();
		yield return null;
		EventLock(false, true);
	}

	public void OnPictureDrawer()
	{
		if(picture_lock.IsAnswer)
		{
			stagebehavior.OnBg03_PictureDrawer(() =>
			{
				// The drainage tween plays only while that item has not been taken.
				if(item.water_drainage.IsActive)item.water_drainage.PlayForward();
			});
		}
		else{
			stagebehavior.OnBgUpShow("廊下Aの絵画のロック");
		}
	}

	private void DoorLockCheck(string value)
	{
		if(value == doorlock_answer)
		{
			door_lock.IsAnswer = true;
			StartCoroutine(IDoorOpen());
		}
	}

	/// <summary>
	/// Unlike IPictureDrawerOpen, events stay locked after the door plays, and play continues
	/// through DoorAnimaFinish and IClear.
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
