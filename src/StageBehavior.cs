/*
 * Runs the room navigation and simple furniture interactions of a stage, calling into the game
 * manager it is given in Init. Room changes go through BgMove, which starts the faded IMoveBg
 * coroutine unless a move is already running, or through BgShow, which switches at once. Both
 * update the location label, the back button and any open close-ups. Openable objects are kept as
 * two-entry lists: entry 0 is shown before opening and entry 1 after, they are toggled together,
 * and they are reset when their close-up closes. Init must run before most other members, since
 * they read the references it caches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using StageExtension;
using EscapeSystem;
using UI;

using Malee;

public class StageBehavior : MonoBehaviour
{
    [SerializeField, MyRange(0f, 1f)]
    float movetime;
    [SerializeField]
    Color movecolor;

    /// <summary>
    /// The bottom bar's back button. Its visibility follows manager.IsBackHide for the current
    /// room, and tapping it runs MoveBgBack.
    /// </summary>
    public UIButtonObj back { get; private set; }

    [SerializeField]
    Bg03 bg03;
    [System.Serializable]
    public class Bg03
    {
        [Reorderable]
        public BgObjEventList picture_drawers;
        [Reorderable]
        public BgObjEventList shelfs;
        [Reorderable]
        public BgObjEventList woodshelfs;
    }
    [SerializeField]
    Bg04 bg04;
    [System.Serializable]
    public class Bg04
    {
        [Reorderable]
        public BgObjEventList boxs;
    }
    [SerializeField]
    Bg05 bg05;
    [System.Serializable]
    public class Bg05
    {
        [Reorderable]
        public BgObjEventList drawers;
    }
    [SerializeField]
    Bg06 bg06;
    [System.Serializable]
    public class Bg06
    {
        public TextMesh nameplate;
        [Reorderable]
        public BgObjEventList drawers;
    }

    BaseGameManager manager;
    BgObjManager GetBg;
    UpScreenManager GetUpScreen;
    ItemManager GetItem;
    UIManager GetUI;

    string st_leveltag;
    /// <summary>
    /// Set by BgMove and cleared only at the end of IMoveBg, so a second move request during a
    /// transition is dropped.
    /// </summary>
    bool ismove = false;

    public event System.Action OnSt8DoorInit;

    /// <summary>
    /// Each call adds another back-button handler and another pair of show and close handlers, so
    /// it is meant to be called once per instance.
    /// </summary>
    public void Init(BaseGameManager _manager)
    {
        manager = _manager;
        GetBg = manager.GetBgObj;
        GetUpScreen = manager.GetUpScreen;
        GetItem = manager.GetItem;
        GetUI = manager.GetUIManager;
        back = GetUI.ToolBar.Bottombar.back;
        back.OnEvent += MoveBgBack;
        back.IsActive = !manager.IsBackHide(GetBg.GetBgTag);
        st_leveltag = SceneMerge.GetActiveSceneID("stage_");

        manager.OnBgShowEvent += (bgtag) => { OnBgShow(bgtag); };
        manager.OnBgCloseEvent += (bgtag) => { OnBgClose(bgtag); };
    }

    /// <summary>
    /// Recomputes back-button visibility from the room GetBg reports, not from the bgtag argument.
    /// </summary>
    public void BgMovedEvent(string bgtag)
    {
        if (back != null)
        {
            back.IsActive = !manager.IsBackHide(GetBg.GetBgTag);
        }
    }

    public void OnBgUpShow(string bgtag)
    {
        manager.BgUp(bgtag);
    }

    void OnBgShow(string bgtag)
    {
    }
    /// <summary>
    /// When one of these close-ups closes, its object pair is put back to the closed state so it is
    /// shut the next time it opens. The box is only reset when the active scene ID is 7.
    /// </summary>
    void OnBgClose(string bgtag)
    {
        if (bgtag == "廊下Aの絵画")
        {
            Bg03_PictureDrawerInit();
        }
        else if (bgtag == "廊下Aの壁")
        {
            Bg03_WallDrawerInit();
        }
        else if (bgtag == "控室の壁棚")
        {
            Bg05_WallShelfInit();
        }
        else if (bgtag == "披露宴のグラス棚")
        {
            Bg06_GlassDrawerInit();
        }
        else if (bgtag == "受付の箱" && SceneMerge.GetActiveSceneID() == 7)
        {
            Bg04_BoxInit();
        }
    }

    public void OnItemUpShow(string uptag)
    {
        GetUpScreen.Show(uptag);
    }
    public void OnNoneGetItem()
    {
        // Random.Range with ints excludes the upper bound, so the suffix is 1 or 2.
        string calltag = "入手不可_" + Random.Range(1, 3);
        manager.TextWindowShow("共通", calltag);
    }

    public IEnumerator IMoveBg(string leveltag, string stagetag)
    {
        yield return IMoveBg(leveltag, stagetag, null, null);
    }
    public IEnumerator IMoveBg(string leveltag, string stagetag, System.Action fadeevent)
    {
        yield return IMoveBg(leveltag, stagetag, fadeevent, null);
    }
    /// <summary>
    /// Silently closes any open text window, locks events and restarts the move sound. It then
    /// fades for a quarter of the clip length, swapping the room and running fadeevent inside the
    /// fade callback. Example: a 1 s clip gives 0.25 s, and with no clip the 0.25 fallback gives
    /// 0.0625 s. After one more frame, events unlock, ismove is cleared and fadefinishevent runs.
    /// </summary>
    public IEnumerator IMoveBg(string leveltag, string stagetag, System.Action fadeevent, System.Action fadefinishevent)
    {
        if (manager.GetTextWindow.IsActive)
        {
            manager.GetTextWindow.OnClose_NoSound();
        }
        manager.EventLock(true, true);

        if (AudioController.IsPlaying("btn_move"))
        {
            AudioController.Stop("btn_move");
        }
        var audioclip = AudioController.Play("btn_move");
        float cliplength = (audioclip != null ? audioclip.clipLength : 0.25f);
        yield return CameraFade.Trans(cliplength / 4f, 0f, movecolor, () =>
        {
            BgShow(leveltag, stagetag);
            if (fadeevent != null)
            {
                fadeevent();
            }

        });
        yield return null;

        manager.EventLock(false, true);

        ismove = false;
        if (fadefinishevent != null)
        {
            fadefinishevent();
        }
    }

    /// <summary>
    /// Switches the room immediately, without a fade or the ismove guard; IMoveBg calls it from
    /// inside its fade.
    /// </summary>
    public void BgShow(string leveltag, string stagetag)
    {
        manager.BgMove(leveltag, stagetag);
        string loctxt = stagetag;
        // One stage tag gets a different label text on the toolbar; every other tag is shown as it
        // is.
        if (loctxt == "披露宴")
        {
            loctxt = "披露宴会場";
        }
        GetUI.ToolBar.SetLocation(loctxt);

        if (back != null)
        {
            back.IsActive = !manager.IsBackHide(stagetag);
        }

        // Any open close-ups are closed, so they do not stay over the new room.
        if (manager.IsBgUp)
        {
            manager.AllBgUpClose();
        }
    }

    /// <summary>
    /// Starts a faded move only when none is running; IMoveBg clears ismove when it finishes.
    /// </summary>
    void BgMove(string leveltag, string bgtag)
    {
        if (ismove) return;
        ismove = true;

        CoroutineCommon.Start(IMoveBg(leveltag, bgtag));
    }

    /// <summary>
    /// Maps the current room to the room it backs out to. The two gate views switch instantly with
    /// BgShow, the other listed rooms go through the faded BgMove, and rooms not listed do nothing.
    /// </summary>
    void MoveBgBack()
    {
        if (GetBg.GetBgTag == "式場門")
        {
            BgShow("1F_2", "式場正面");
        }
        else if (GetBg.GetBgTag == "式場門の扉" || GetBg.GetBgTag == "式場正面")
        {
            BgShow("1F_1", "式場門");
        }
        else if (GetBg.GetBgTag == "廊下A" || GetBg.GetBgTag == "廊下B")
        {
            BgMove("1F_2", "式場正面");
        }
        else if (GetBg.GetBgTag == "受付")
        {
            BgMove("1F_廊下A", "廊下A");
        }
        else if (GetBg.GetBgTag == "控室")
        {
            BgMove("1F_受付", "受付");
        }
        else if (GetBg.GetBgTag == "披露宴")
        {
            BgMove("1F_廊下B", "廊下B");
        }
        else if (GetBg.GetBgTag == "ガーデン")
        {
            BgMove("1F_披露宴", "披露宴");
        }
    }

    /// <summary>
    /// Runs only the first time for a given savetag, which it records in Session. It closes all up
    /// screens and close-ups. If calltag is empty it shows a random common line; otherwise it shows
    /// calltag using the level tag read in Init as the window type.
    /// </summary>
    public void GetItemSeif(string savetag, string calltag)
    {
        if (!Session.GetBool(savetag))
        {
            Session.SetBool(savetag, true);
            GetUpScreen.AllClose(false);
            manager.AllBgUpClose();

            string type = string.Empty;
            if (string.IsNullOrEmpty(calltag))
            {
                type = "共通";
                calltag = "アイテム入手時_" + Random.Range(1, 3);
            }
            else
            {
                type = st_leveltag;
            }
            manager.TextWindowShow(type, calltag);
        }
    }


    public IEnumerator IInputSerif(bool issuccess)
    {
        string calltag = issuccess ? "入力_正解_" : "入力_間違う_";
        calltag += Random.Range(1, 3);
        yield return manager.TextWindowEventShow("共通", calltag);
    }
    public IEnumerator IInputSerif()
    {
        string calltag = "入力_正解_";
        calltag += Random.Range(1, 3);
        yield return manager.TextWindowEventShow("共通", calltag);
    }

    public void OnSerif_Stage(string calltag)
    {
        manager.TextWindowShow_Stage(calltag);
    }
    public void OnSerif_Common(string calltag)
    {
        manager.TextWindowShow_Common(calltag);
    }

    public void SoundPlay(string audioid)
    {
        AudioController.Play(audioid);
    }

    public void OnBg01_1DoorLock()
    {
        manager.TextWindowShow_Common("式場の入り口の文字");
    }

    public void OnBg01_RingStand()
    {
    }

    /// <summary>
    /// Shows the lock view at once, then raises OnSt8DoorInit for any subscribers.
    /// </summary>
    public void OnBg01_DoorLock()
    {
        BgShow("1F_ロック", "式場門の扉");

        if (OnSt8DoorInit != null)
        {
            OnSt8DoorInit();
        }

    }

    public void OnBg02_CorridorA()
    {
        BgMove("1F_廊下A", "廊下A");
    }

    public void OnBg02_CorridorB()
    {
        BgMove("1F_廊下B", "廊下B");
    }



    /// <summary>
    /// Plays the drawer sound and flips entry 0, then sets entry 1 to the opposite so exactly one
    /// of the pair is active. It then runs the optional callback. The list needs at least two
    /// entries.
    /// </summary>
    public void OnBg03_PictureDrawer(System.Action action)
    {
        AudioController.Play("drawer");
        bg03.picture_drawers[0].IsActive = !(bg03.picture_drawers[0].IsActive);//開ける前
        bg03.picture_drawers[1].IsActive = !bg03.picture_drawers[0].IsActive;//開けた後
        if (action != null)
        {
            action();
        }
    }
    public void Bg03_PictureDrawerInit()
    {
        bg03.picture_drawers[0].IsActive = true;//開ける前
        bg03.picture_drawers[1].IsActive = false;//開けた後
    }

    public void OnBg03_WallTop()
    {

    }
    public void OnBg03_WallDrawer()
    {
        AudioController.Play("drawer");
        bg03.shelfs[0].IsActive = !(bg03.shelfs[0].IsActive);//開ける前
        bg03.shelfs[1].IsActive = !bg03.shelfs[0].IsActive;//開けた後
    }
    /// <summary>
    /// An empty list is left as it is.
    /// </summary>
    void Bg03_WallDrawerInit()
    {
        if (bg03.shelfs.Count == 0)
        {
            return;
        }
        bg03.shelfs[0].IsActive = true;//開ける前
        bg03.shelfs[1].IsActive = false;//開けた後
    }

    public void OnBg03_WoodShelf()
    {
        AudioController.Play("drawer");
        bg03.woodshelfs[0].IsActive = !(bg03.woodshelfs[0].IsActive);//開ける前
        bg03.woodshelfs[1].IsActive = !bg03.woodshelfs[0].IsActive;//開けた後
    }
    void Bg03_WoodShelfInit()
    {
        if (bg03.woodshelfs.Count == 0)
        {
            return;
        }
        bg03.woodshelfs[0].IsActive = true;//開ける前
        bg03.woodshelfs[1].IsActive = false;//開けた後
    }


    public void OnBg04_Recept()
    {
        BgMove("1F_受付", "受付");
    }
    /// <summary>
    /// The same pair toggle as the drawers, with the box sound.
    /// </summary>
    public void OnBg04_Box()
    {
        AudioController.Play("shelf_box_open");
        bg04.boxs[0].IsActive = !(bg04.boxs[0].IsActive);//開ける前
        bg04.boxs[1].IsActive = !bg04.boxs[0].IsActive;//開けた後
    }
    void Bg04_BoxInit()
    {
        if (bg04.boxs.Count == 0)
        {
            return;
        }
        bg04.boxs[0].IsActive = true;//開ける前
        bg04.boxs[1].IsActive = false;//開けた後
    }

    public void OnBg05_WaitRoom()
    {
        BgMove("1F_控室", "控室");
    }

    public void OnBg05_WallShelf(System.Action action)
    {
        AudioController.Play("drawer");
        bg05.drawers[0].IsActive = !(bg05.drawers[0].IsActive);//開ける前
        bg05.drawers[1].IsActive = !bg05.drawers[0].IsActive;//開けた後
        if (action != null)
        {
            action();
        }
    }
    void Bg05_WallShelfInit()
    {
        if (bg05.drawers.Count == 0)
        {
            return;
        }
        bg05.drawers[0].IsActive = true;//開ける前
        bg05.drawers[1].IsActive = false;//開けた後
    }

    public void OnBg06_ReceptionHole()
    {
        BgMove("1F_披露宴", "披露宴");
    }
    /// <summary>
    /// Writes the name onto the table's name plate before opening its close-up, so the close-up
    /// shows the new text.
    /// </summary>
    public void OnBg06_NamePlate(string name)
    {
        bg06.nameplate.text = name;
        OnBgUpShow("テーブルのネームプレート");
    }
    /// <summary>
    /// The drawer only toggles when the active scene ID is above 6 or its session flag is set;
    /// otherwise the tap does nothing.
    /// </summary>
    public void OnBg06_GlassDrawer()
    {
        if (SceneMerge.GetActiveSceneID() > 6 || Session.GetBool("st6_glassdrawer_open"))
        {
            AudioController.Play("drawer");
            bg06.drawers[0].IsActive = !(bg06.drawers[0].IsActive);//開ける前
            bg06.drawers[1].IsActive = !bg06.drawers[0].IsActive;//開けた後
        }
    }
    void Bg06_GlassDrawerInit()
    {
        if (bg06.drawers.Count == 0)
        {
            return;
        }
        bg06.drawers[0].IsActive = true;//開ける前
        bg06.drawers[1].IsActive = false;//開けた後
    }

    public void OnBg07_Garden()
    {
        BgMove("1F_ガーデン", "ガーデン");
    }
}
