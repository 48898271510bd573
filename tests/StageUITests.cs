/*
 * Tests that drive Stage02 on a stage scene built by hand. The Stage02 helper loads the scene
 * through StageScene.Load, adds the corridor, reception and painting close-up rooms and the
 * manager fields the stage reads at start, lets a test add more through its callback, then starts
 * the stage. Each test acts through the stage behavior, simulated taps and touches, or UI
 * handlers. It steps the engine with EngineLoop until fades, tweens or scene loads settle, then
 * asserts on the background tag, location label, back button, session values or saved prefs. The
 * tests press back by tapping (320, 68) and close an item close-up by tapping (520, 68).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;
using TweenExtension;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The stage manager and the in-stage UI, through Stage02 on the shared stage scene.
/// </summary>
public class StageUITests
{
	// Stage02's scene, cut down to corridor A with its painting close-up, the reception and what IInit needs.
	static StageScene Stage02(Action<StageScene> more = null)
	{
		return StageScene.Load<Stage02>("Stage02", s =>
		{
			GameObject hall = s.Room("1F_廊下A", "廊下A");
			s.Room("1F_受付", "受付");
			GameObject picture = s.Room("1F_廊下A", "廊下Aの絵画");
			// The drawer list holds the closed drawer first and the open one second. The first
			// test relies on this order when it checks that closing the close-up shows 閉 again and
			// hides 開.
			EngineLoop.SetField(s.behavior, "bg03", new StageBehavior.Bg03 { picture_drawers = new BgObjEventList { StageScene.Event(picture, "閉"), StageScene.Event(picture, "開") } });
			var item = new Stage02.Item { cloth = StageScene.Event(hall, "cloth"), water_drainage = StageScene.Child<TweenObject>(picture, "水引") };
			item.cloth.transform.localPosition = new Vector3(2, 0, 0);
			EngineLoop.SetField(s.manager, "item", item);
			EngineLoop.SetField(s.manager, "picture_lock", StageScene.Child<Text3DLock>(s.root, "PictureLock"));
			EngineLoop.SetField(s.manager, "door_lock", StageScene.Child<Text3DLock>(s.root, "DoorLock"));
			// 廊下A is the only room named here, and the first test shows the back button hidden
			// there but shown in 受付.
			EngineLoop.SetField(s.manager, "backhides", new List<string> { "廊下A" });
			// The extra setup runs after the base setup, so a test can overwrite fields set above,
			// as the clear test does with the group list.
			if (more != null)
			{
				more(s);
			}
		}).Start();
	}

	/// <summary>
	/// Compared after a scene load, which only shows up once RunUntil has stepped enough frames.
	/// </summary>
	static bool IsActive(string scenename)
	{
		return SceneManager.GetActiveScene().name == scenename;
	}

	[Fact]
	public void RoomsMoveBackWithTheFadeAndAClosedCloseUpResetsItsDrawer()
	{
		// The two outer-area rooms give the last part of the test somewhere to step back to.
		StageScene s = Stage02(x =>
		{
			x.Room("1F_1", "式場門");
			x.Room("1F_2", "式場正面");
		});
		Assert.Equal("廊下A", s.bg.GetBgTag);
		Assert.Equal("廊下A", s.location.text);
		Assert.False(s.back.IsActive);

		// The reception switch runs through a camera fade, so the test waits until the fade is
		// over and the background collider is off before reading the tag.
		s.behavior.OnBg04_Recept();
		Assert.True(EngineLoop.RunUntil(() => !CameraFade.IsActive && !s.bg.IsColl));
		Assert.Equal("受付", s.bg.GetBgTag);
		Assert.True(s.back.IsActive);

		// Back starts a fade, and the tag stays 受付 until the fade ends.
		StageScene.Tap(320, 68);
		Assert.True(CameraFade.IsActive);
		Assert.Equal("受付", s.bg.GetBgTag);
		Assert.True(EngineLoop.RunUntil(() => !CameraFade.IsActive && !s.bg.IsColl));
		Assert.Equal("廊下A", s.bg.GetBgTag);
		Assert.Equal("廊下A", s.location.text);
		Assert.False(s.back.IsActive);

		s.behavior.OnBgUpShow("廊下Aの絵画");
		Assert.True(s.manager.IsBgUp);
		Assert.True(s.rooms["廊下Aの絵画"].activeSelf);
		Assert.False(s.rooms["廊下A"].activeSelf);
		// Opening the drawer hides 閉 and shows 開 inside the close-up.
		s.behavior.OnBg03_PictureDrawer(null);
		Transform drawers = s.rooms["廊下Aの絵画"].transform;
		Assert.False(drawers.Find("閉").gameObject.activeSelf);
		Assert.True(drawers.Find("開").gameObject.activeSelf);

		// Closing the close-up restores 廊下A and puts the drawer back to its closed child.
		s.toolbar.Bottombar.BgUpClose.EventExecute();
		Assert.False(s.manager.IsBgUp);
		Assert.True(s.rooms["廊下A"].activeSelf);
		Assert.True(drawers.Find("閉").gameObject.activeSelf);
		Assert.False(drawers.Find("開").gameObject.activeSelf);

		// Back in the outer areas switches at once, and closes an open close-up.
		s.behavior.BgShow("1F_1", "式場門");
		s.behavior.OnBgUpShow("廊下Aの絵画");
		// No frames run between these taps. The first back leaves 式場門 for 式場正面 and shuts the
		// close-up, and the second returns to 式場門.
		StageScene.Tap(320, 68);
		Assert.Equal("式場正面", s.bg.GetBgTag);
		Assert.False(s.manager.IsBgUp);
		StageScene.Tap(320, 68);
		Assert.Equal("式場門", s.bg.GetBgTag);
	}

	[Fact]
	public void ATouchRunsTheRoomObjectsEventsUnlessAUIColliderAnItemCloseUpOrTheLockStopsIt()
	{
		int downs = 0, ups = 0, carddowns = 0, stays = 0;
		BoxCollider2D blocker = null;
		StageScene s = Stage02(x =>
		{
			// The room object counts presses and releases, and a stay listener is set on it
			// afterward, so held touches can be counted too.
			EngineLoop.SetField(StageScene.Event(x.rooms["廊下A"], "tap", () => downs++, () => ups++), "stayevent", StageScene.Listen(() => stays++));
			// The card sits on the UpObj layer with a collider, so a press reaches it only while
			// the card close-up is shown.
			GameObject card = StageScene.Obj(x.up.gameObject, "カード", -100);
			card.layer = LayerMask.NameToLayer("UpObj");
			card.AddComponent<BoxCollider2D>();
			StageScene.Add<UpObjEvent>(card, "downevent", StageScene.Listen(() => carddowns++));
			// The tap effect is switched on with a prefab. Its clone is then expected under the
			// manager at the origin, where the simulated touch lands.
			var trigger = x.manager.GetComponent<InputEventTrigger>();
			EngineLoop.SetField(trigger, "tapeffectactive", InputEventTrigger.TapEffectActive.ON);
			EngineLoop.SetField(trigger, "tapprefab", StageScene.Obj(x.root, "effect"));
			// The blocker is a UI-layer collider and stays disabled until the test turns it on.
			blocker = StageScene.Child<BoxCollider2D>(x.ui, "blocker");
			blocker.gameObject.layer = LayerMask.NameToLayer("UI");
			blocker.enabled = false;
		});

		StageScene.Touch(TouchPhase.Began);
		StageScene.Touch(TouchPhase.Ended);
		Assert.Equal(1, downs);
		Assert.Equal(1, ups);
		Assert.Equal(Vector3.zero, s.manager.transform.Find("effect(Clone)").position);

		// An item close-up over the room takes the tap alone.
		s.up.Show("カード");
		StageScene.Touch(TouchPhase.Began);
		Assert.Equal(1, carddowns);
		Assert.Equal(1, downs);
		s.up.AllClose();

		// An enabled UI collider swallows the press, so the room count stays at 1.
		blocker.enabled = true;
		StageScene.Touch(TouchPhase.Began);
		Assert.Equal(1, downs);
		blocker.enabled = false;

		// Locking every toolbar also stops room touches and disables the back collider. Unlocking
		// restores both.
		s.manager.EventLock(ToolBarType.All, true);
		StageScene.Touch(TouchPhase.Began);
		Assert.Equal(1, downs);
		Assert.False(s.back.GetComponent<Collider2D>().enabled);

		s.manager.EventLock(ToolBarType.All, false);
		StageScene.Touch(TouchPhase.Began);
		Assert.Equal(2, downs);
		Assert.True(s.back.GetComponent<Collider2D>().enabled);

		// A drag released on the object ends the drag, so the next press held there reaches it.
		StageScene.Touch(TouchPhase.Moved);
		StageScene.Touch(TouchPhase.Ended);
		StageScene.Touch(TouchPhase.Began);
		StageScene.Touch(TouchPhase.Stationary);
		Assert.Equal(1, stays);
	}

	[Fact]
	public void ASelectedItemIsInSessionUntilUsedAndTheEventTextWaitsForItsClose()
	{
		StageScene s = Stage02(x =>
		{
			// The dirt tween starts disabled with a 0.1 interval. Its finish calls
			// DigiCameTweenFinish, which leads to the text checked below.
			var dirt = StageScene.Child<SpriteGroupTweenAlpha>(x.root, "dirt", "interval", 0.1f);
			dirt.enabled = false;
			dirt.OnFinish.AddPersistentListener(((Stage02)x.manager).DigiCameTweenFinish);
			EngineLoop.SetField(x.manager, "digicame_dirt", dirt);
		});
		var stage = (Stage02)s.manager;

		// Picking up the cloth alone does not mark it in the session. Only selecting slot 0 does.
		stage.OnGetCloth();
		Assert.False(Session.GetBool("ハンカチ"));
		s.item.OnItemSelect(0);
		Assert.True(Session.GetBool("ハンカチ"));

		// After use, the session flag is cleared, and selecting slot 0 again no longer sets it.
		stage.OnUseCloth();
		Assert.False(Session.GetBool("ハンカチ"));
		s.item.OnItemSelect(0);
		Assert.False(Session.GetBool("ハンカチ"));

		Assert.True(EngineLoop.RunUntil(() => s.text.text == "カメラの汚れが取れた。"));
		// Thirty frames later, the window and the background collider are still up. They drop only
		// two frames after the text has been read through.
		EngineLoop.Frames(30);
		Assert.True(s.window.IsActive);
		Assert.True(s.bg.IsColl);
		s.Read(() => !s.window.IsShow);
		EngineLoop.Frames(2);
		Assert.False(s.window.IsActive);
		Assert.False(s.bg.IsColl);
	}

	[Fact]
	public void HoldingTheJoystickMovesItsAxisWithinTheRadiusAndReleasingRecentresIt()
	{
		StageScene s = Stage02();
		Assert.False(s.joystick.IsActive);
		s.joystick.IsActive = true;
		Vector3 centre = UICamera.mainCamera.WorldToScreenPoint(s.joystick.transform.position);

		// A drag of 35 pixels right gives an x axis of 0.5. A drag of 100 pixels up clamps the y
		// axis to 1 and stops the knob at 70, so the radius is 70 pixels.
		s.joystick.JoyStickDown();
		EngineLoop.SetMouse(centre + new Vector3(35, 0, 0), true);
		EngineLoop.Frame();
		Assert.Equal(0.5f, s.joystick.Axis.x, 3);
		Assert.Equal(0f, s.joystick.Axis.y, 3);

		EngineLoop.SetMouse(centre + new Vector3(0, 100, 0), true);
		EngineLoop.Frame();
		Assert.Equal(1f, s.joystick.Axis.y, 3);
		Assert.Equal(70f, s.joystick.JoyStickInfo.localPosition.y, 2);

		// Releasing puts the knob and the axis back to zero at once.
		s.joystick.JoyStickUp();
		Assert.Equal(Vector3.zero, s.joystick.JoyStickInfo.localPosition);
		Assert.Equal(Vector2.zero, s.joystick.Axis);
	}

	[Fact]
	public void TheToolbarRunsTheArrowsTheCloseButtonTheMenuAndStageSelect()
	{
		// An up object named ハンカチ is added so the close-up below has something to show.
		StageScene s = Stage02(x => StageScene.Obj(x.up.gameObject, "ハンカチ"));
		UIBottombar bottom = s.toolbar.Bottombar;

		// Each arrow carries the tag of the room it moves to.
		bottom.LeftArrow.EventExecute("受付");
		Assert.Equal("受付", s.bg.GetBgTag);
		Assert.Equal("受付", s.location.text);
		bottom.RightArrow.EventExecute("廊下A");
		Assert.Equal("廊下A", s.bg.GetBgTag);

		s.up.Show("ハンカチ");
		Assert.True(s.up.IsActive);
		StageScene.Tap(520, 68);
		Assert.False(s.up.IsActive);

		s.toolbar.Topbar.Home.EventExecute();
		Assert.True(s.menu.IsActive);
		s.menu.OnBack();
		Assert.False(s.menu.IsActive);

		// Stage select loads the Select scene, and the test gives it up to 200 frames.
		s.toolbar.Topbar.Select.EventExecute();
		Assert.True(EngineLoop.RunUntil(() => IsActive("Select"), 200));
	}

	[Fact]
	public void TheHintShowsTheStagesTextsAndTheAnswerAfterTheMovieAndGivesTheTextWindowBack()
	{
		UIHint hint = null;
		UIHintButton button = null;
		AdInterstitial ad = null;
		// The Sakura pages are filled in by hand. The frame tween has zero duration and starts
		// disabled, so the dialog's finish fires right away.
		UIHint.Sakura sakura = new UIHint.Sakura();
		UILabel viewtext = null;
		StageScene s = Stage02(x =>
		{
			ad = StageScene.Child<AdInterstitial>(x.root, "Ad");
			GameObject h = StageScene.Obj(x.ui, "Hint");
			foreach (string page in new[] { "hintobj", "answerobj", "dialog" })
			{
				EngineLoop.SetField(sakura, page, StageScene.Obj(h, page));
			}
			sakura.dialog_bgcoll = StageScene.Obj(h, "bgcoll");
			sakura.dialogframe = StageScene.Child<TweenPosition>(h, "frame");
			sakura.dialog_buttons = new List<GameObject> { StageScene.Obj(h, "yes") };
			sakura.dialogclose_button = StageScene.Obj(h, "close");
			sakura.dialogclose_button.SetActive(false);
			sakura.infolabel = StageScene.Child<UILabel>(h, "info");
			sakura.infolabel.text = "動画を見る";
			sakura.dialogframe.duration = 0f;
			sakura.dialogframe.enabled = false;
			sakura.hinttext = StageScene.Child<UILabel>(h, "hint");
			sakura.scrollview = StageScene.Child<UIScrollView>(h, "scroll");
			sakura.answertext = StageScene.Child<UILabel>(h, "answer");
			// none.txt comes first among the paths, and the test expects a log line that names it.
			hint = StageScene.Add<UIHint>(h, "body", StageScene.Obj(h, "body"), "hintdl", h.AddComponent<HintTextDL>(), "paths", new[] { "none.txt", "hint.txt", "answer.txt" }, "sakura", sakura);
			sakura.dialogframe.onFinished.Add(new EventDelegate(hint, "DialogTweenFinish"));
			GameObject close = StageScene.Obj(h, "answerclose");
			close.AddComponent<BoxCollider2D>();
			// The answer close button calls OnAnswerClose. The tap at (320, 568) below hits it.
			close.AddComponent<UIButton>().onClick.Add(new EventDelegate(hint, "OnAnswerClose"));

			GameObject b = StageScene.Obj(x.ui, "HintButton");
			var scroll = StageScene.Child<UIScrollView>(b, "scroll");
			scroll.gameObject.AddComponent<UIPanel>();
			viewtext = StageScene.Child<UILabel>(b, "text");
			var view = StageScene.Child<UIHintView>(b, "view", "body", StageScene.Obj(b, "body"), "scrollview", scroll, "textlabel", viewtext, "center", StageScene.Child<UICenterOnChild>(b, "center"), "hinttextdl", b.AddComponent<HintTextDL>());
			// The slider button reads only hint.txt and answer.txt into its view.
			button = StageScene.Add<UIHintButton>(b, "sliderbutton", StageScene.Child<TweenPosition>(b, "slider"), "hintlamp", StageScene.Child<UI2DSprite>(b, "lamp"), "hintview", view, "dltextpaths", new List<string> { "hint.txt", "answer.txt" });
		});
		// Waits up to 100 frames for the hint texts to load.
		Assert.True(EngineLoop.RunUntil(() => sakura.hinttext.text != "", 100));
		Assert.Equal("絵画の引き出しの数字と、ご祝儀袋の水引に注目しよう。", sakura.hinttext.text);
		Assert.Equal("絵画のロックは624、扉のロックはWING。", sakura.answertext.text);
		Assert.Contains(Debug.Logs, log => log.Contains("none.txt"));
		Assert.False(sakura.IsAnswerActive);

		// With no movie ready the dialog shows only its close button; once one is, only yes and no.
		hint.OnMovieDialog();
		EngineLoop.Frame();
		Assert.True(sakura.dialogclose_button.activeSelf);
		Assert.False(sakura.dialog_buttons[0].activeSelf);
		hint.OnMovieNo();
		EngineLoop.Frame();
		Assert.False(sakura.IsDialogActive);
		// Initialising the ad makes a movie ready, so the next dialog shows yes rather than close.
		ad.Init();
		hint.OnMovieDialog();
		EngineLoop.Frame();
		Assert.False(sakura.dialogclose_button.activeSelf);
		Assert.True(sakura.dialog_buttons[0].activeSelf);
		Assert.Equal("動画を見る", sakura.infolabel.text);
		hint.OnMovieYes();
		Assert.False(sakura.IsDialogActive);
		Assert.True(sakura.IsAnswerActive);
		// Once the answer has been earned, opening the movie dialog skips it and goes straight to
		// the answer.
		sakura.IsAnswerActive = false;
		hint.OnMovieDialog();
		Assert.False(sakura.IsDialogActive);
		Assert.True(sakura.IsAnswerActive);
		StageScene.Tap(320, 568);
		Assert.False(sakura.IsAnswerActive);
		Assert.True(sakura.IsHintActive);

		// The hint slider hides an open text window, and closing the hint brings the window back.
		// The back collider stays disabled throughout.
		s.manager.TextWindowShow_Common("スマホのQR");
		button.OnHintSlider();
		Assert.True(button.IsActive);
		Assert.False(s.window.IsActive);
		Assert.Equal("絵画の引き出しの数字と、ご祝儀袋の水引に注目しよう。", viewtext.text);
		button.OnClose();
		Assert.True(s.window.IsActive);
		Assert.False(s.back.GetComponent<Collider2D>().enabled);

		// A movie that finishes after the panel is gone no longer reaches it.
		UnityEngine.Object.Destroy(hint.gameObject);
		// Destroy takes effect at the end of the frame, so one frame must run before the movie is
		// shown.
		EngineLoop.Frame();
		ad.MovieShow();
		Assert.False(sakura.IsAnswerActive);
	}

	[Fact]
	public void TheClearRunsTheOnShowHandlersInTurnSavesTheClearAndSelectLoadsTheStageSelect()
	{
		BgObjEvent dust = null;
		StageScene s = Stage02(x =>
		{
			// The group's list is replaced so it holds only this dust object.
			dust = StageScene.Event(x.rooms["廊下A"], "dust");
			EngineLoop.SetField(x.groups["1F_廊下A"], "list", new List<BgObjEvent> { dust });
		});
		bool cleaned = false, shown = true;
		// Records, before yielding, whether the dust was already destroyed, and after one frame
		// whether the clear screen was active, then hands on to the next handler.
		IEnumerator Last(Action next)
		{
			cleaned = dust == null;
			yield return null;
			shown = s.clear.IsActive;
			next();
		}
		s.clear.OnShow += Last;

		((Stage02)s.manager).DoorAnimaFinish();
		Assert.True(EngineLoop.RunUntil(() => s.clear.IsActive && !CameraFade.IsActive, 600));
		Assert.True(cleaned);
		Assert.False(shown);
		// The clear saves stage2_clear and releases stage 3 only. Stage 4 stays locked.
		Assert.Equal(1, PlayerPrefs.GetInt("stage2_clear"));
		Assert.Equal(1, PlayerPrefs.GetInt("stage3_release"));
		Assert.Equal(0, PlayerPrefs.GetInt("stage4_release"));

		s.clear.OnSelect();
		Assert.True(EngineLoop.RunUntil(() => IsActive("Select"), 200));
	}
}
