/*
 * Drives the stage that starts at the "1F_披露宴" background, together with Drink, a small puzzle
 * component it listens to. IInit wires up the background, StageBehavior, the clear screen and the
 * OnCheck events of Drink and the word lock. After that, play advances through public handlers
 * called from scene objects; each checks a session flag, updates items and often starts a
 * coroutine. The drink puzzle opens the glass drawer, the doll raises the cake, and dragging the
 * QR code into the scan range enables the phone's code. The word lock releases the key, and the
 * key opens the door, whose animation end runs the clear sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UI;

using Malee;

/// <summary>
/// Cycling puzzle. Each mask slot holds an index into targets, and a tap steps that slot to the
/// next target position; once a listener sets IsAnswer, taps are ignored.
/// </summary>
public class Drink : MonoBehaviour {
    [SerializeField, Reorderable]
    private StageExtension.TransformList masks;

    [SerializeField, Reorderable]
    private StageExtension.TransformList targets;

    /// <summary>
    /// Current target index for each mask, in the same order as masks. The serialized values are
    /// the starting state, and the whole list is handed to OnCheck.
    /// </summary>
    [SerializeField]
    private List<int> indexs;

    public event StageExtension.PushedKeyCheck OnCheck;
    public bool IsAnswer { get; set; }

    public void OnLiquid(int index) {
        // Does nothing after solving, or while the session flag "ボトル" is false.
        if (IsAnswer || !Session.GetBool ("ボトル")) {
            return;
        }
        // Wraps to 0 after the last target: with 5 targets, 4 goes to 0 and 2 goes to 3. Stage06
        // expects a 4 in the first slot, which can only be reached with at least five targets.
        indexs[index] = indexs[index] >= targets.Count - 1 ? 0 : indexs[index] + 1;
        masks[index].localPosition = targets[indexs[index]].localPosition;

        // Listeners receive the list itself after every change.
        if(OnCheck != null) {
            OnCheck(indexs);
        }
    }
}

public class Stage06 : BaseGameManager {
    [SerializeField]
    private Item item;

    [SerializeField]
    private Drink drink;

    [SerializeField]
    private Animation cake;

    [SerializeField]
    private Collider2D qrscanrange;
    [SerializeField]
    private Collider2D qrcode;

    /// <summary>
    /// Compared by exact string equality with the value the word lock reports.
    /// </summary>
    private string drawerlock_answer = "SUNNY";
    [SerializeField]
    private Text3DLock drawer_lock;

    [SerializeField]
    private SmartPhone smartphone;

    [SerializeField]
    private Animation door;

    /// <summary>
    /// Target indexs for the four drink masks, compared in order by DrinkCheck.
    /// </summary>
    private List<int> drink_answer = new List<int>(new int[]{4, 3, 1, 2});

    private StageBehavior stagebehavior;

    /// <summary>
    /// isdragtap stays true from OnQRCodeDown until release or scan. drag_offset keeps the grab
    /// point, so the object does not jump to the finger.
    /// </summary>
    private bool isdragtap = false;
    private Vector3 drag_offset;
    [SerializeField]
    private EscapeSystem.BgObjEvent dragobj;
    [SerializeField]
    private Collider2D dragrange;
    /// <summary>
    /// Set on the first full overlap during a drag, so QRCodeDragUpdate starts the scan coroutine
    /// only once.
    /// </summary>
    private bool isqrhit = false;

    #region internal class
    [System.Serializable]
    public class Item {

        public EscapeSystem.BgObjEvent  bag;//バッグ
        public EscapeSystem.UpObjEvent  memo;//メモ
        public EscapeSystem.UpObjEvent  bottle;//ボトル
        public EscapeSystem.BgObjEvent  doll;//人形
        public TweenExtension.TweenObject  key;//鍵

    }
    #endregion

    /// <summary>
    /// Order matters here. Base init comes first, stagebehavior must be initialised before any
    /// handler uses it, and the lock and drink events are subscribed last.
    /// </summary>
    protected override IEnumerator IInit() {
        yield return base.IInit();

        BgMove("1F_披露宴", "披露宴");

        GetToolBar.SetLocation();
        
        stagebehavior = gameObject.GetComponent<StageBehavior>();
        stagebehavior.Init(this);

        // The fade is prepared only under the same condition IClear uses to choose FadeStart over
        // EventStart.
        if(fadetime > 0.0f && clearanima) {
            GetClear.FadeInit(fadetime, GetClear.EventStart);
        }
        GetClear.OnShow += IClean;
        OnBgShowEvent += (bgtag) => { OnBgShow (bgtag); };
        OnBgCloseEvent += (bgtag) => { OnBgClose (bgtag); };

        SetItem ();
        
        drawer_lock.OnCheck += DrawerLockCheck;
        drink.OnCheck += DrinkCheck;
    }

    /// <summary>
    /// Keeps the whole toolbar locked through the base fade and the opening text, then releases it.
    /// </summary>
    protected override IEnumerator  IFadeEnd() {
        EventLock(ToolBarType.All, true);
        yield return base.IFadeEnd();
        
        yield return TextWindowEventShow(st_leveltag, "イベント開始");
        EventLock(ToolBarType.All, false);
    }

    /// <summary>
    /// Subscribed to the clear screen's OnShow. Runs IDustClean, waits one frame, then calls the
    /// callback if one was given.
    /// </summary>
    private IEnumerator IClean(System.Action action) {
        yield return IDustClean();

        yield return null;

        if(action != null) {
            action();
        }
    }
    /// <summary>
    /// Stops the music over one second, locks input and closes every open view. Hides the banner
    /// when an AdManager instance exists, then waits a frame before starting the clear screen.
    /// </summary>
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
        // Leaving the wall shelf while the key is still there rewinds its tween and turns off its
        // collider, so OnWallDrawer can play it forward again.
        if(bgtag == "控室の壁棚" && item.key.IsActive) {
            item.key.IsColl = false;
            item.key.ResetToBeginning();
        }
    }

    #region SetItem
    private void SetItem() {
        GetItem.ItemGet("item_4_smartphone", "スマホ", false);
    }
    #endregion

    protected override void Update() {
        base.Update ();
        if(!IsInit) {
            return;
        }
        QRCodeDragUpdate();
    }

    #region OnGetBag
    public void OnGetBag() {
        item.bag.IsActive = false;
        GetItem.ItemGet("item_6_gift", "バッグ");
        GetUpScreen.Show("バッグ");
    }
    /// <summary>
    /// The bag is used up only once both the memo and the bottle are taken; whichever is picked
    /// second removes it. OnGetBottole mirrors this.
    /// </summary>
    public void OnGetMemo() {
        item.memo.IsActive = false;
        GetItem.ItemGet("item_6_memo", "メモ");
        GetUpScreen.Show("メモ");

        if(!item.bottle.IsActive) {
            GetItem.ItemUsed("バッグ");
            GetUpScreen.RemoveUpObj("バッグ");
        }
    }
    public void OnGetBottole() {
        item.bottle.IsActive = false;
        GetItem.ItemGet("item_6_bottle", "ボトル");
        GetUpScreen.Show("ボトル");

        if(!item.memo.IsActive) {
            GetItem.ItemUsed("バッグ");
            GetUpScreen.RemoveUpObj("バッグ");
        }
    }
    #endregion

    #region Drink
    private void DrinkCheck(List<int> values) {
        // Succeeds only when every slot matches drink_answer in order. The bottle is then
        // consumed, and IsAnswer stops further taps.
        if (MyExtention.ListEqual(values, drink_answer)) {
            GetItem.ItemUsed("ボトル");
            GetUpScreen.RemoveUpObj("ボトル");
            drink.IsAnswer = true;
            EventLock(true, true);

            StartCoroutine(IGlassDraweropen());
        }
    }

    private IEnumerator IGlassDraweropen() {
        // Stored in the session, so the open state outlives this coroutine.
        Session.SetBool("st6_glassdrawer_open", true);
        AudioController.Play("lock_open");
        yield return CoroutineCommon.Wait(0.5f);

        yield return IInputSerif (true);

        EventLock(true, true);
        yield return CoroutineCommon.Wait(0.5f);
        stagebehavior.OnBg06_GlassDrawer();

        yield return null;

        EventLock(false, true);
    }

    #endregion

    public void OnGetDoll() {
        item.doll.IsActive = false;
        GetItem.ItemGet("item_6_ornament", "人形");
        GetUpScreen.Show("人形");
    }
    public void OnUseDoll(SpriteRenderer doll) {
        if(Session.GetBool("人形")) {
            doll.enabled = true;
            GetItem.ItemUsed("人形");
            GetUpScreen.RemoveUpObj("人形");

            EventLock(true, true);
            StartCoroutine(ICakeUp());
        }
    }
    private IEnumerator ICakeUp() {
        yield return CoroutineCommon.Wait(0.5f);
        cake.Play();
    }
    public void CakeAnimaFinish() {
        StartCoroutine(ICakeAnimaFinish());
    }
    private IEnumerator ICakeAnimaFinish() {
        yield return CoroutineCommon.Wait(0.5f);
        yield return TextWindowEventShow_Stage("ケーキが背せり上がる");
        EventLock(true, true);
        yield return null;
        EventLock(false, true);
    }

    /// <summary>
    /// With the doll placed, the phone held and the phone in QR mode, opens the QR close-up. With
    /// no doll yet, it tries to place one; otherwise nothing happens.
    /// </summary>
    public void OnCake(SpriteRenderer doll) {
        if(doll.enabled && Session.GetBool("スマホ") && smartphone.IsQRScaner) {
            stagebehavior.OnBgUpShow("QRアップ");
        }
        else if(!doll.enabled) {
            OnUseDoll(doll);
        }
    }
    /// <summary>
    /// Ignores a second press while already dragging.
    /// </summary>
    public void OnQRCodeDown() {
        if(isdragtap) {
            return;
        }
        isdragtap = true;
        drag_offset = dragobj.Position - InputEventTrigger.BgTapPoint;
    }
    public void OnQRCodeRelease() {
        isdragtap = false;
    }
    /// <summary>
    /// Runs every frame from Update once init is done. It moves dragobj to the tap point plus the
    /// offset, then clamps its half-size box inside dragrange. Example: with min.x -2, half width
    /// 0.5 and x -1.8, the left edge -2.3 crosses the limit, so x becomes -1.5.
    /// </summary>
    private void QRCodeDragUpdate() {
        if(!isdragtap) {
            return;
        }
        Vector3 position = InputEventTrigger.BgTapPoint + drag_offset;
        position.z = dragobj.Position.z;
        dragobj.Position = position;

        float width = dragobj.GetSpriteRenderer.bounds.size.x / 2;
        float height = dragobj.GetSpriteRenderer.bounds.size.y / 2;
        Vector3 min = dragrange.bounds.min;
        Vector3 max = dragrange.bounds.max;

        if(dragobj.Position.x - width <= min.x) {
            position.x = min.x + width;
        }
        else if(dragobj.Position.x + width >= max.x) {
            position.x = max.x - width;
        }

        if(dragobj.Position.y - height <= min.y) {
            position.y = min.y + height;
        }
        else if(dragobj.Position.y + height >= max.y) {
            position.y = max.y - height;
        }
        dragobj.Position = position;

        // The scan starts only when both the min and max corners of qrcode lie inside qrscanrange.
        if(qrscanrange.OverlapPoint(qrcode.bounds.min)) {
            if(qrscanrange.OverlapPoint(qrcode.bounds.max) && !isqrhit) {
                isqrhit = true;
                StartCoroutine(IQRCodeScan());
            }
        }
    }

    /// <summary>
    /// Same full-overlap test as the drag path, but without the isqrhit guard.
    /// </summary>
    public void OnQRCodeScan() {
        if(qrscanrange.OverlapPoint(qrcode.bounds.min)) {
            if(qrscanrange.OverlapPoint(qrcode.bounds.max)) {
                StartCoroutine(IQRCodeScan());
            }
        }
    }
    private IEnumerator IQRCodeScan() {
        // Ends the drag, so QRCodeDragUpdate stops moving the code.
        isdragtap = false;
        EventLock(true, true);
        yield return CoroutineCommon.Wait(0.5f);
        AllBgUpClose();
        EventLock(true, true);

        GetUpScreen.Show("スマホ");
        smartphone.qrcode.enabled = true;

        yield return TextWindowEventShow_Stage("QRコードを読み込む");

        yield return null;
        EventLock(false, true);
    }

    #region Wall
    public void OnWallDrawer() {
        if(drawer_lock.IsAnswer) {
            // Once unlocked, the shelf view opens, and the key tween replays only while the key is
            // still active.
            stagebehavior.OnBg05_WallShelf(() => { if(item.key.IsActive) {
                item.key.PlayForward();
            } });
        }
        else {
            stagebehavior.OnBgUpShow("控室の壁棚のロック");
        }
    }
    private void DrawerLockCheck(string value) {
        if(drawerlock_answer == value) {
            drawer_lock.IsAnswer = true;
            EventLock(true, true);

            StartCoroutine(IDrawerOpen());
        }
    }
    private IEnumerator IDrawerOpen() {
        AudioController.Play("lock_open");
        yield return CoroutineCommon.Wait(0.5f);

        yield return IInputSerif (true);
        OnBgUpClose();
        
        EventLock(true, true);
        yield return CoroutineCommon.Wait(0.5f);
        stagebehavior.OnBg05_WallShelf(item.key.PlayForward);

        yield return null;

        EventLock(false, true);
    }
    public void OnGetKey() {
        item.key.IsActive = false;
        GetItem.ItemGet("item_3_key", "鍵");
        GetUpScreen.Show("鍵");
    }
    /// <summary>
    /// Closes any open text window before the door sequence. Without the key, shows the locked
    /// message instead.
    /// </summary>
    public void OnUseKey() {
        if(Session.GetBool("鍵")) {
            if(GetTextWindow.IsActive) {
                GetTextWindow.OnClose();
            }
            StartCoroutine(IDoorOpen());
        }
        else {
            TextWindowShow_Stage("ロック");
        }
    }

    private IEnumerator IDoorOpen() {
        AudioController.Play("lock_open");
        EventLock(true, true);

        yield return CoroutineCommon.Wait(0.5f);

        yield return IInputSerif (true);

        // The whole toolbar is locked here and is not released in this coroutine; DoorAnimaFinish
        // then runs IClear.
        EventLock(ToolBarType.All, true);

        yield return null;
        yield return CoroutineCommon.Wait(0.5f);
        AudioController.Play("door");
        door.Play();
    }
    public void DoorAnimaFinish() {
        StartCoroutine(IClear());
    }

    #endregion
}
