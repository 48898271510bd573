using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using EscapeSystem;
using UI;
using _EscapeGames;

/// <summary>
/// Base of the stage managers. The stages define no Start, so this starts the stage itself:
/// IInit finds and initialises the rooms, close-ups, items, cameras, UI and input, the screen
/// fades in, IFadeEnd runs, and only then does input reach the scene (IsInit).
/// </summary>
public class BaseGameManager : MonoBehaviour
{
    [SerializeField]
    protected float fadetime = 1.0f;

    [SerializeField]
    protected bool clearanima = true;

    /// <summary>
    /// Rooms where the back button is hidden.
    /// </summary>
    [SerializeField]
    private List<string> backhides = new List<string>();

    private InputEventTrigger inputtrigger = null;

    private string leveltag = string.Empty;

    /// <summary>
    /// The text data type of this stage, e.g. "stage_2".
    /// </summary>
    protected string st_leveltag = string.Empty;

    public BgObjManager GetBgObj { get; private set; }

    public UpScreenManager GetUpScreen { get; private set; }

    public ItemManager GetItem { get; private set; }

    public CameraController GetCameraCon { get; private set; }

    public UIManager GetUIManager { get; private set; }

    public UITextWindow GetTextWindow { get; private set; }

    public UIToolBar GetToolBar
    {
        get { return GetUIManager.ToolBar; }
    }

    public UIStageClear GetClear
    {
        get { return GetUIManager.GetStageClear; }
    }

    public bool IsInit { get; private set; }

    public bool IsBgUp
    {
        get { return GetBgObj.IsBgUp; }
    }

    /// <summary>
    /// The location label of the level shown now, or the room's tag when its group has none.
    /// </summary>
    public string GetLocation
    {
        get
        {
            BgObjGroup group = GetBgObj.GetComponentsInChildren<BgObjGroup>(true).FirstOrDefault(elm => elm.Tag == leveltag);
            return group != null && !string.IsNullOrEmpty(group.Location) ? group.Location : GetBgObj.GetBgTag;
        }
    }

    public event Action<string> OnBgShowEvent;

    public event Action<string> OnBgCloseEvent;

    private IEnumerator Start()
    {
        // Item and stage flags of an earlier stage must not carry over.
        Session.Clear();
        if (!CameraFade.IsActive)
        {
            CameraFade.SetCameraActive(true);
        }

        yield return IInit();

        // After a scene change with the lock set, the change itself opens the cover.
        if (CameraFade.IsFadeLock)
        {
            CameraFade.IsFadeLock = false;
            yield return new WaitWhile(() => CameraFade.IsActive);
        }
        else
        {
            yield return CameraFade.Start(CameraFade.Mode.Out, 0.5f);
        }

        yield return IFadeEnd();
        IsInit = true;
    }

    protected virtual IEnumerator IInit()
    {
        st_leveltag = SceneMerge.GetActiveSceneID("stage_");

        GetBgObj = FindObjectOfType<BgObjManager>();
        GetUpScreen = FindObjectOfType<UpScreenManager>();
        GetItem = FindObjectOfType<ItemManager>();
        GetCameraCon = FindObjectOfType<CameraController>();
        GetUIManager = FindObjectOfType<UIManager>();
        GetTextWindow = FindObjectOfType<UITextWindow>();
        inputtrigger = FindObjectOfType<InputEventTrigger>();

        GetBgObj.Init();
        GetUpScreen.Init(GetUIManager.GetUpobjParent, GetCameraCon.GetUpCamera);
        GetItem.Init(GetUpScreen);
        GetUIManager.Init(this);
        inputtrigger.Init(this);

        // The close buttons show only while there is something to close. Room taps wait while an
        // item close-up shows; once it closes they follow EventLock again (GetUpScreen.IsColl).
        GetToolBar.Bottombar.BgUpClose.SetEvent(OnBgUpClose);
        GetUpScreen.OnShowEvent += (uptag) => { GetToolBar.Bottombar.UpClose.SetActive(false, true); GetBgObj.IsColl = true; };
        GetUpScreen.OnCloseEvent += () => { GetToolBar.Bottombar.UpClose.SetActive(false, false); GetBgObj.IsColl = GetUpScreen.IsColl; };
        yield break;
    }

    protected virtual IEnumerator IFadeEnd()
    {
        yield break;
    }

    protected virtual void Update()
    {
        if (IsInit)
        {
            inputtrigger.InputUpdate();
        }
    }

    //----背景----
    /// <summary>
    /// Switches to the room at once; StageBehavior puts its fade around this.
    /// </summary>
    public void BgMove(string _leveltag, string bgtag)
    {
        leveltag = _leveltag;
        GetBgObj.BgMove(leveltag, bgtag);
        BgMovedEvent(bgtag);
    }

    protected virtual void BgMovedEvent(string bgtag)
    {
        StageBehavior stagebehavior = GetComponent<StageBehavior>();
        if (stagebehavior != null)
        {
            stagebehavior.BgMovedEvent(bgtag);
        }
    }

    public void StageLeftMove(string bgtag)
    {
        StageMove(bgtag);
    }

    public void StageRightMove(string bgtag)
    {
        StageMove(bgtag);
    }

    /// <summary>
    /// The arrows move between the rooms of the level shown now.
    /// </summary>
    private void StageMove(string bgtag)
    {
        AudioController.Play("btn_move");
        BgMove(leveltag, bgtag);
        GetToolBar.SetLocation();
    }

    public bool IsBackHide(string bgtag)
    {
        return backhides.Contains(bgtag);
    }

    public void BgUp(string bgtag)
    {
        if (!GetBgObj.BgUp(bgtag))
        {
            return;
        }

        GetToolBar.Bottombar.BgUpClose.SetActive(false, true);
        if (OnBgShowEvent != null)
        {
            OnBgShowEvent(bgtag);
        }
    }

    /// <summary>
    /// Closes the newest close-up.
    /// </summary>
    public void OnBgUpClose()
    {
        string bgtag = GetBgObj.BgUpClose();
        if (bgtag == null)
        {
            return;
        }

        if (!IsBgUp)
        {
            GetToolBar.Bottombar.BgUpClose.SetActive(false, false);
        }
        if (OnBgCloseEvent != null)
        {
            OnBgCloseEvent(bgtag);
        }
    }

    public void AllBgUpClose()
    {
        while (IsBgUp)
        {
            OnBgUpClose();
        }
    }

    public void UpScreenClose()
    {
        GetUpScreen.AllClose();
    }

    //----入力----
    /// <summary>
    /// Blocks room and close-up taps and switches off the colliders of the toolbars of type.
    /// </summary>
    public void EventLock(ToolBarType type, bool islock)
    {
        EventLock(islock, false);
        GetToolBar.IsToolBarActive(type, !islock);
    }

    /// <summary>
    /// Blocks room and close-up taps; with istoolbar, both toolbars as well. Room taps stay blocked
    /// while an item close-up shows.
    /// </summary>
    public void EventLock(bool islock, bool istoolbar)
    {
        GetBgObj.IsColl = islock || GetUpScreen.IsActive;
        GetUpScreen.IsColl = islock;
        if (istoolbar)
        {
            GetToolBar.IsToolBarActive(ToolBarType.All, !islock);
        }
    }

    //----テキスト----
    public void TextWindowShow(string type, string calltag)
    {
        GetTextWindow.Show(type, calltag);
    }

    public void TextWindowShow_Stage(string calltag)
    {
        TextWindowShow(st_leveltag, calltag);
    }

    public void TextWindowShow_Common(string calltag)
    {
        TextWindowShow("共通", calltag);
    }

    /// <summary>
    /// Ends when the player has closed the window.
    /// </summary>
    public IEnumerator TextWindowEventShow(string type, string calltag)
    {
        return GetTextWindow.OnGameOutShow(type, calltag);
    }

    public IEnumerator TextWindowEventShow_Stage(string calltag)
    {
        return TextWindowEventShow(st_leveltag, calltag);
    }

    protected IEnumerator IInputSerif(bool issuccess)
    {
        return GetComponent<StageBehavior>().IInputSerif(issuccess);
    }

    /// <summary>
    /// Cleans the auto-clean groups; their objects are gone once this ends.
    /// </summary>
    protected IEnumerator IDustClean()
    {
        GetBgObj.Clean();
        yield return null;
    }
}
