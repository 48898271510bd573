/*
 * Drives the stage that starts at the "1F_廊下B" background, wired through IInit, IFadeEnd, IClean
 * and IClear as in the other stages. The scissors cut the rope, which hands over the stepladder.
 * The stopper animation opens the ladder and swaps its item texture, and the opened ladder, once
 * placed, gives access to the wall shelf close-up. The photo props go onto a sprite in the scene,
 * and the word lock answer opens the door, whose animation end runs the clear sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UI;

using Malee;

public class Stage05 : BaseGameManager {
    [SerializeField]
    private Item item;

    [SerializeField]
    private EscapeSystem.BgObjEvent bgrope;

    [SerializeField]
    private Animation stepladder_stper;

    /// <summary>
    /// Ladder states in the scene; index 1 is the opened state that OnUseStepladder checks.
    /// </summary>
    [SerializeField, Reorderable]
    private StageExtension.UpObjEventList stepladders;
    [SerializeField]
    private EscapeSystem.BgObjEvent bgstepladder;

    [SerializeField]
    private Text3DLock door_lock;

    [SerializeField]
    private Animation door;

    private StageBehavior stagebehavior;
    /// <summary>
    /// Compared by exact equality with the value the door lock reports.
    /// </summary>
    private string doorlock_answer = "WISH";

    #region internal class
    [System.Serializable]
    public class Item {

        public EscapeSystem.BgObjEvent  scissors;//ハサミ
        public EscapeSystem.BgObjEvent  stepladder;//脚立
        public EscapeSystem.BgObjEvent  photoprops;//フォトプロップス

    }
    #endregion

    protected override IEnumerator IInit() {
        yield return base.IInit();

        BgMove("1F_廊下B", "廊下B");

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
        
        door_lock.OnCheck += DoorLockCheck;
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
        GetItem.ItemGet("item_4_smartphone", "スマホ", false);
    }
    #endregion

    #region Scissors
    public void OnGetScissors() {
        item.scissors.IsActive = false;

        GetItem.ItemGet("item_5_scissors", "ハサミ");
        GetUpScreen.Show("ハサミ");
    }
    /// <summary>
    /// With the scissors held, the rope is cut. Without them, tapping only shows a message, and
    /// only while the rope is still there.
    /// </summary>
    public void OnUseScissors() {
        Debug.Log ("osdmv_osfmDOVMdfosmvofms");
        if(Session.GetBool("ハサミ")) {
            EventLock (true, true);
            StartCoroutine (IUseScissors ());
        }
        else if(bgrope.IsActive) {
            TextWindowShow_Stage("ロープ");
        }
    }
    private IEnumerator IUseScissors() {
        yield return TextWindowEventShow_Stage("ロープを切る前");

        EventLock(true, true);
        
        AudioObject audio = AudioController.Play("st_5_scissors");
        // Waits for the cutting sound's clip length, or 0.5 seconds when Play returns no
        // AudioObject.
        float audiolength = audio == null ? 0.5f : audio.clipLength;
        yield return CoroutineCommon.Wait(audiolength);

        GetItem.ItemUsed("ハサミ");
        GetUpScreen.RemoveUpObj("ハサミ");
        bgrope.IsActive = false;

        yield return TextWindowEventShow_Stage("ロープを切る");
        EventLock(true, true);
        yield return CoroutineCommon.Wait(0.5f);
        // The stepladder is handed over automatically once the rope is gone.
        OnGetStepladder();

        yield return null;

        EventLock(false, true);
    }
    #endregion

    #region Stepladder

    /// <summary>
    /// Takes the ladder out of the scene and adds it as an item, with sound only when issound is
    /// true.
    /// </summary>
    private void GetStepladder(bool issound) {
        item.stepladder.IsActive = false;

        GetItem.ItemGet("item_5_stepladder", "脚立", issound);
    }

    public void OnGetStepladder() {
        GetStepladder(true);
        GetUpScreen.Show("脚立");
    }
    public void OnStepladder() {
        // Acts only while element 0 is inactive, and then leaves element 1 as the only active one.
        if(!stepladders[0].IsActive) {
            for(int a = 0; a < stepladders.Count; a++) {
                stepladders[a].IsActive = (a == 1);
            }
        }
    }

    public void OnStepladderStper() {
        // The session flag makes the stopper animation play only once. Input stays locked until
        // IStepladderStperAnimaFinish releases it.
        if(Session.GetBool("st5_stopper")) {
            return;
        }
        Session.SetBool("st5_stopper", true);
        EventLock(true, true);

        stepladder_stper.Play();
    }
    public void StepladderStperAnimaFinish() {
        StartCoroutine(IStepladderStperAnimaFinish());
    }
    private IEnumerator IStepladderStperAnimaFinish() {
        yield return CoroutineCommon.Wait(0.5f);

        for(int a = 0; a < stepladders.Count; a++) {
            stepladders[a].IsActive = (a == 1);
        }
        yield return CoroutineCommon.Wait(0.5f);

        // Swaps the held ladder's icon for its opened texture.
        GetItem.ItemTexChange("item_5_stepladder_02", "脚立");

        yield return TextWindowEventShow_Stage("脚立を広げる");
        EventLock(true, true);

        yield return null;

        EventLock(false, true);
    }

    public void OnUseStepladder() {
        // Three cases. Held and opened: the ladder is placed and its collider turned off. Not
        // placed yet: a message is shown. Already placed: the wall shelf close-up opens.
        if(Session.GetBool("脚立") && stepladders[1].IsActive) {
            GetItem.ItemUsed("脚立");
            GetUpScreen.RemoveUpObj("脚立");

            bgstepladder.IsRender = true;
            bgstepladder.IsColl = false;
        }
        else if(!bgstepladder.IsRender) {
            TextWindowShow_Stage("高くて見えない");
        }
        else {
            stagebehavior.OnBgUpShow("控室の壁棚");
        }
    }

    #endregion

    #region OnGetPhotoProps
    public void OnGetPhotoProps() {
        item.photoprops.IsActive = false;

        GetItem.ItemGet("item_5_photo_props", "フォトプロップス", true);
        GetUpScreen.Show("フォトプロップス");
    }
    public void OnUsePhotoProps(SpriteRenderer sprite) {
        if(!Session.GetBool("フォトプロップス")) {
            return;
        }
        GetItem.ItemUsed("フォトプロップス");
        GetUpScreen.RemoveUpObj("フォトプロップス");

        sprite.enabled = true;

        TextWindowShow_Stage("マネキンにプロップス");
    }
    #endregion

    #region ThisDoor
    private void DoorLockCheck(string value) {
        // On a match, the lock is marked solved before the door coroutine starts.
        if(value == doorlock_answer) {
            door_lock.IsAnswer = true;
            StartCoroutine(IDoorOpen());
        }
    }
    private IEnumerator IDoorOpen() {
        AudioController.Play("lock_open");
        EventLock(true, true);

        yield return CoroutineCommon.Wait(0.5f);

        yield return IInputSerif (true);

        // The whole toolbar stays locked from here and is not released in this coroutine; the
        // door's animation end leads to IClear.
        EventLock(ToolBarType.All, true);

        yield return null;

        OnBgUpClose();

        yield return CoroutineCommon.Wait(0.5f);
        AudioController.Play("door");
        door.Play();
    }
    public void DoorAnimaFinish() {
        StartCoroutine(IClear());
    }
    #endregion

}
