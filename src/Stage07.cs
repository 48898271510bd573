/*
 * Drives the garden stage, wired like the other stages but with no starting item. Taking the
 * angel's arrow uses up the bouquet. Using the arrow shows it in the scene and plays the angel
 * animation; its first end bursts balloons and later ends show text. The box word lock opens the
 * box, shows the ring and goes straight to the clear sequence, with no door.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UI;

using Malee;

public class Stage07 : BaseGameManager {

    #region class
    [System.Serializable]
    public class Item {

        public EscapeSystem.BgObjEvent  bouquet;
        public EscapeSystem.BgObjEvent  memo;

    }
    [SerializeField]
    private Item item;
    #endregion

    [SerializeField]
    private SpriteRenderer bg_arrow;
    [SerializeField]
    private SpriteRenderer bgup_arrow;
    [SerializeField]
    private Animator angel;

    /// <summary>
    /// Compared by exact equality with the value the box lock reports.
    /// </summary>
    private string boxlock_answer = "MARRY";
    [SerializeField]
    private Text3DLock box_lock;

    private StageBehavior stagebehavior;

    /// <summary>
    /// Tells AngelAnimaFinish whether the first end of the angel animation has already been
    /// handled.
    /// </summary>
    private bool angelanima_first = false;
    [SerializeField]
    private ParticleSystem smallballoon;


    protected override IEnumerator IInit() {
        yield return base.IInit();

        BgMove("1F_ガーデン", "ガーデン");
        
        GetToolBar.SetLocation();
        
        stagebehavior = gameObject.GetComponent<StageBehavior>();
        stagebehavior.Init(this);

        if(fadetime > 0.0f && clearanima) {
            GetClear.FadeInit(fadetime, GetClear.EventStart);
        }
        GetClear.OnShow += IClean;
        OnBgShowEvent += (bgtag) => { OnBgShow (bgtag); };
        OnBgCloseEvent += (bgtag) => { OnBgClose (bgtag); };

        SetItem ();
        box_lock.OnCheck += BoxLockCheck;
    }
    protected override IEnumerator  IFadeEnd() {
        EventLock(ToolBarType.All, true);
        yield return base.IFadeEnd();
        
        yield return TextWindowEventShow(st_leveltag, "イベント開始");
        EventLock(ToolBarType.All, false);
    }

    private IEnumerator IClean(System.Action action) {
        yield return IDustClean();

        yield return null;

        if(action != null) {
            action();
        }
    }
    private IEnumerator IClear() {
        AudioController.StopMusic(1.0f);
        yield return CoroutineCommon.Wait(0.5f);

        EventLock(ToolBarType.All, true);
        AllBgUpClose();
        GetUpScreen.AllClose();
        EventLock(ToolBarType.All, true);

        if(Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.BannerHide();
        }
        yield return null;

        if(fadetime > 0.0f && clearanima) {
            GetClear.FadeStart();
        }
        else {
            GetClear.EventStart();
        }
    }
    protected override void BgMovedEvent(string bgtag) {
        base.BgMovedEvent(bgtag);
    }
    private void OnBgShow(string bgtag) {
    }
    private void OnBgClose(string bgtag) {
    }


    #region SetItem
    private void SetItem() {
    }
    #endregion

    #region TargetItem

    public void OnGetBouquet() {
        item.bouquet.IsActive = false;
        GetItem.ItemGet("item_7_bouquet", "ブーケ");
        GetUpScreen.Show("ブーケ");
    }
    /// <summary>
    /// The arrow replaces the bouquet: the arrow is added and the bouquet consumed in one step.
    /// </summary>
    public void OnGetArrow() {
        GetItem.ItemGet("item_7_arrow", "天使の矢");
        GetUpScreen.Show("天使の矢");

        GetItem.ItemUsed("ブーケ");
        GetUpScreen.RemoveUpObj("ブーケ");

        TextWindowShow_Stage("天使の矢ゲット");
    }

    public void OnGetMemo() {
        item.memo.IsActive = false;
        GetItem.ItemGet("item_7_notes", "メモ");
        GetUpScreen.Show("メモ");
    }

    public void OnUseArrow() {
        if(!Session.GetBool("天使の矢")) {
            return;
        }
        GetItem.ItemUsed("天使の矢");
        GetUpScreen.RemoveUpObj("天使の矢");

        // Both the scene arrow and the close-up arrow are shown before the close-up closes. The
        // close-up arrow is hidden once the angel animation starts.
        bg_arrow.enabled = true;
        bgup_arrow.enabled = true;
        StartCoroutine(IUseArrow());
    }

    private IEnumerator IUseArrow() {
        EventLock(true, true);

        yield return CoroutineCommon.Wait(0.5f);

        OnBgUpClose();

        yield return CoroutineCommon.Wait(0.5f);
        angel.Play("event");
        
        bgup_arrow.enabled = false;
    }
    /// <summary>
    /// The first call plays the balloon sound and emits 30 particles; every later call shows the
    /// text and briefly relocks input.
    /// </summary>
    public void AngelAnimaFinish() {
        if(!angelanima_first) {
            angelanima_first = true;
            AudioController.Play("st_7_balloon");
            smallballoon.Emit(30);
        }
        else if(angelanima_first) {
            StartCoroutine(IAngelAnimaFinish());
        }
    }
    private IEnumerator IAngelAnimaFinish() {
        yield return TextWindowEventShow_Stage("風船を割る");
        EventLock(true, true);

        yield return null;

        EventLock(false, true);
    }

    /// <summary>
    /// Input is locked and the lock marked solved before the open sequence, so OnBox opens the box
    /// view from then on.
    /// </summary>
    private void BoxLockCheck(string value) {
        if(value == boxlock_answer) {
            EventLock(true, true);
            box_lock.IsAnswer = true;
            StartCoroutine(IBoxOepn());
        }
    }

    /// <summary>
    /// Ends the stage here: after the box view, the ring close-up and its text, IClear runs with no
    /// door animation.
    /// </summary>
    private IEnumerator IBoxOepn() {
        AudioController.Play("lock_open");
        yield return CoroutineCommon.Wait(0.5f);

        yield return IInputSerif (true);

        OnBgUpClose();

        EventLock(true, true);
        yield return CoroutineCommon.Wait(0.5f);
        stagebehavior.OnBg04_Box();

        yield return CoroutineCommon.Wait(0.5f);

        GetUpScreen.Show("指輪A");
        yield return TextWindowEventShow_Stage("指輪ゲット");

        EventLock(true, true);

        StartCoroutine(IClear());
    }

    #endregion

    #region Box
    /// <summary>
    /// Until the lock is solved, shows the lock close-up instead of the box.
    /// </summary>
    public void OnBox() {
        if(box_lock.IsAnswer) {
            stagebehavior.OnBg04_Box();
        }
        else {
            stagebehavior.OnBgUpShow("受付の箱のロック");
        }
    }
    #endregion

}
