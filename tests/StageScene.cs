using System;
using System.Collections.Generic;
using _EscapeGames;
using EscapeSystem;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// The shared small stage scene: what a stage's scene file holds (manager, rooms, close-up screen, items,
/// cameras, toolbars, menu, clear screen, text window, input), made through EngineLoop. The build callback adds
/// the stage's own objects and fields before anything wakes. Cameras look at x = 0 (rooms), -100 (close-up
/// screen) and 100 (UI); the UI root is scaled so that one local unit is one screen pixel, as NGUI's root is.
/// </summary>
public class StageScene
{
	public const float Unit = 10f / 1136f;
	public GameObject root, ui;
	public BaseGameManager manager;
	public StageBehavior behavior;
	public BgObjManager bg;
	public UpScreenManager up;
	public ItemManager item;
	public UIToolBar toolbar;
	public UIMenu menu;
	public UIStageClear clear;
	public UITextWindow window;
	public UIButtonObj back;
	public UIJoyStick joystick;
	public UILabel location, text;
	public readonly Dictionary<string, GameObject> rooms = new Dictionary<string, GameObject>();
	public readonly Dictionary<string, BgObjGroup> groups = new Dictionary<string, BgObjGroup>();

	/// <summary>Registers "Home", "Select" and the stage scene, and loads the stage; Start() plays it in.</summary>
	public static StageScene Load<T>(string scenename, Action<StageScene> build) where T : BaseGameManager
	{
		EngineLoop.Reset();
		EngineLoop.SetLayerName(8, "BgObj");
		EngineLoop.SetLayerName(9, "UpObj");
		EngineLoop.AddScene("Home", () => { });
		EngineLoop.AddScene("Select", () => { });
		var s = new StageScene();
		EngineLoop.AddScene(scenename, () => s.Build<T>(build));
		SceneManager.LoadScene(scenename);
		return s;
	}

	void Build<T>(Action<StageScene> build) where T : BaseGameManager
	{
		root = new GameObject("Stage");
		root.SetActive(false);
		GameObject go = Obj(root, "Manager");
		manager = go.AddComponent<T>();
		behavior = go.AddComponent<StageBehavior>();
		Add<InputEventTrigger>(go, "bgobjlayers", (LayerMask)LayerMask.GetMask("BgObj"), "upobjlayers", (LayerMask)LayerMask.GetMask("UpObj"));

		GameObject cams = Obj(root, "Cameras");
		cams.AddComponent<CameraController>();
		Cam(cams, "BgCamera", 0).AddComponent<BgCamera>();
		Cam(cams, "UpCamera", -100).AddComponent<UpCamera>();
		bg = Child<BgObjManager>(root, "Bg");
		up = Child<UpScreenManager>(root, "Up");
		item = Child<ItemManager>(root, "Item");

		ui = Obj(root, "UI", 100);
		ui.transform.localScale = Vector3.one * Unit;
		Cam(ui, "UICamera", 0).AddComponent<UICamera>();
		GameObject bar = Obj(ui, "ToolBar");
		GameObject bottom = Obj(bar, "Bottom", 0, -500);
		var bottombar = bottom.AddComponent<UIBottombar>();
		// On screen, Back sits at (320, 68) and UpClose at (520, 68).
		GameObject upclose = Obj(bottom, "UpClose", 200);
		upclose.AddComponent<BoxCollider2D>();
		EngineLoop.SetField(bottombar.UpClose, "_button", upclose.AddComponent<UIBasicSprite>());
		EngineLoop.SetField(bottombar.BgUpClose, "_button", Child<UIBasicSprite>(bottom, "BgUpClose"));
		back = Child<UIButtonObj>(bottom, "Back");
		back.gameObject.AddComponent<BoxCollider2D>();
		back.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(back, "EventExecute"));
		EngineLoop.SetField(back, "body", back.gameObject);
		bottombar.back = back;
		GameObject stick = Obj(bottom, "JoyStick");
		joystick = Add<UIJoyStick>(stick, "joystick", Child<UIBasicSprite>(stick, "Stick"), "bgsprite", Child<UIBasicSprite>(stick, "Bg", "mHeight", 200));
		EngineLoop.SetField(bottombar, "joystick", joystick);
		location = Child<UILabel>(bar, "Location");
		UITopbar topbar = Child<UITopbar>(bar, "Top");
		EngineLoop.SetField(topbar.Home, "_button", Child<UIBasicSprite>(topbar.gameObject, "Home"));
		EngineLoop.SetField(topbar.Select, "_button", Child<UIBasicSprite>(topbar.gameObject, "Select"));
		toolbar = Add<UIToolBar>(bar, "topbar", topbar, "bottombar", bottombar, "location", location);
		menu = Panel<UIMenu>("Menu");
		clear = Panel<UIStageClear>("Clear");
		text = Child<UILabel>(ui, "Text");
		window = Panel<UITextWindow>("TextWindow", "textlabel", text, "textdata", ScriptableObject.CreateInstance<TextDataAsset>());
		ui.AddComponent<UIManager>();

		build(this);
		root.SetActive(true);
	}

	/// <summary>Plays the stage in: the fade, then the opening lines read through to the end.</summary>
	public StageScene Start()
	{
		Read(() => manager.IsInit);
		return this;
	}

	/// <summary>Taps the text window every frame, as a player reading on, until the condition holds.</summary>
	public bool Read(Func<bool> condition)
	{
		return EngineLoop.RunUntil(() =>
		{
			window.OnTap();
			return condition();
		});
	}

	/// <summary>A room or close-up bgtag in the level group leveltag.</summary>
	public GameObject Room(string leveltag, string bgtag)
	{
		BgObjGroup group;
		if (!groups.TryGetValue(leveltag, out group))
		{
			groups[leveltag] = group = Child<BgObjGroup>(bg.gameObject, leveltag, "_tag", leveltag);
		}
		return rooms[bgtag] = Child<StageBackground>(group.gameObject, bgtag, "_name", bgtag).gameObject;
	}

	/// <summary>A tappable room object at the screen's centre; down and up as set in the inspector.</summary>
	public static BgObjEvent Event(GameObject room, string name, UnityAction down = null, UnityAction up = null)
	{
		GameObject go = Obj(room, name);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		return Add<BgObjEvent>(go, "downevent", Listen(down), "upevent", Listen(up));
	}

	public static UnityEvent Listen(UnityAction call)
	{
		var e = new UnityEvent();
		if (call != null)
		{
			e.AddPersistentListener(call);
		}
		return e;
	}

	/// <summary>One touch at a screen point for the next frame, and that frame.</summary>
	public static void Touch(TouchPhase phase, float x = 320, float y = 568)
	{
		EngineLoop.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
		EngineLoop.Frame();
	}

	/// <summary>A tap (press and release) at a screen point.</summary>
	public static void Tap(float x, float y)
	{
		Touch(TouchPhase.Began, x, y);
		Touch(TouchPhase.Ended, x, y);
	}

	public static GameObject Obj(GameObject parent, string name, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>Adds T and sets its serialized fields by name, value pairs.</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			EngineLoop.SetField(c, (string)fields[i], fields[i + 1]);
		}
		return c;
	}

	public static T Child<T>(GameObject parent, string name, params object[] fields) where T : Component
	{
		return Add<T>(Obj(parent, name), fields);
	}

	static GameObject Cam(GameObject parent, string name, float x)
	{
		GameObject go = Obj(parent, name, x);
		go.AddComponent<Camera>();
		return go;
	}

	// A UI panel whose component stays active and shows a hidden body.
	T Panel<T>(string name, params object[] fields) where T : Component
	{
		GameObject go = Obj(ui, name);
		GameObject body = Obj(go, "Body");
		body.SetActive(false);
		T c = Add<T>(go, fields);
		EngineLoop.SetField(c, "body", body);
		return c;
	}
}
