/*
 * Plays stages 2 to 7 end to end on a StageScene. Each test's build callback places the stage's
 * rooms, items, locks and animations and hands them to the manager and StageBehavior through Set.
 * Play then loads the scene and reads through the opening lines. The test calls the manager's
 * handlers as the scene's events would, holds items through the item bar and works each lock.
 * Between steps it waits on collider flags, text and clips. Played waits out a clip and sends its
 * finishing message, and Cleared checks the clear screen and the two saved preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EscapeSystem;
using SpriteModule;
using StageExtension;
using TweenExtension;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>
/// Stages 2 to 7, each played on the shared stage scene from its opening lines to the clear screen.
/// </summary>
public class StageTests
{
	/// <summary>
	/// The dial alphabet; Enter turns each code letter into its index here.
	/// </summary>
	const string AZ = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	StageScene s;

	// Loads the scene named after T, with what build adds, and plays in through the opening lines.
	T Play<T>(Action<StageScene> build) where T : BaseGameManager
	{
		// The scene is named after T, so it matches the stage's class name; Start returns once the
		// manager reports IsInit.
		s = StageScene.Load<T>(typeof(T).Name, build).Start();
		return (T)s.manager;
	}

	/// <summary>
	/// Writes fields as name, value pairs, like StageScene.Add, but on objects that already exist,
	/// such as the manager or StageBehavior.
	/// </summary>
	static void Set(object target, params object[] fields)
	{
		for (int i = 0; i < fields.Length; i += 2)
		{
			EngineLoop.SetField(target, (string)fields[i], fields[i + 1]);
		}
	}

	/// <summary>
	/// Unlike StageScene.Listen, this adds the listener unconditionally, so call is expected to be
	/// set.
	/// </summary>
	static UnityEvent On(UnityAction call)
	{
		var e = new UnityEvent();
		e.AddPersistentListener(call);
		return e;
	}

	// Taps the item bar's slots until the item is in hand.
	void Hold(string itemname)
	{
		// Eight tries cover the bar's slots. The loop stops as soon as the item's session flag is
		// set, and the assert fails the test if no slot held the item.
		for (int i = 0; i < 8 && !Session.GetBool(itemname); i++)
		{
			s.item.OnItemSelect(i);
		}
		Assert.True(Session.GetBool(itemname));
	}

	// Taps each key of a lock the given number of times, key by key.
	static void Press(Action<int> key, params int[] times)
	{
		// times[i] is how often key i is pressed, so Press(k, 6, 2, 3) presses key 0 six times,
		// key 1 twice and key 2 three times.
		for (int i = 0; i < times.Length; i++)
		{
			for (int n = 0; n < times[i]; n++)
			{
				key(i);
			}
		}
	}

	static Text3DLock Dials(GameObject parent, string chars, int count)
	{
		GameObject go = StageScene.Obj(parent, "lock");
		var texts = new List<TextMesh>();
		for (int i = 0; i < count; i++)
		{
			texts.Add(StageScene.Child<TextMesh>(go, "dial" + i));
			// Every dial starts on the first character, so the number of presses a dial needs is
			// the index of the wanted character.
			texts[i].text = chars.Substring(0, 1);
		}
		return StageScene.Add<Text3DLock>(go, "characters", chars, "texts", texts);
	}

	// Turns each dial from A to the letter of the code.
	static void Enter(Text3DLock dials, string code)
	{
		// With AZ, "WING" becomes 22, 8, 13 and 6 presses on dials 0 to 3; a letter outside AZ
		// gives -1, which means no presses.
		Press(dials.OnButtonKey, code.Select(c => AZ.IndexOf(c)).ToArray());
	}

	static T Anim<T>(GameObject parent, string name) where T : Animation
	{
		T a = StageScene.Child<T>(parent, name);
		// A clip of half a second lets Played see the clip start and then stop.
		a.clip = new AnimationClip { name = "event", length = 0.5f };
		return a;
	}

	// The clip plays to its end, where its animation event calls the manager.
	void Played(Animation a, string message)
	{
		// First it waits up to 600 frames for the stage to start the clip, then for the clip to
		// end, and only then sends the message.
		Assert.True(EngineLoop.RunUntil(() => a.isPlaying, 600));
		Assert.True(EngineLoop.RunUntil(() => !a.isPlaying));
		s.manager.SendMessage(message);
	}

	void Read(Func<bool> condition)
	{
		Assert.True(s.Read(condition));
	}

	void Cleared(int stage)
	{
		// Clearing stage n also releases stage n + 1.
		Read(() => s.clear.IsActive);
		Assert.Equal(1, PlayerPrefs.GetInt("stage" + stage + "_clear"));
		Assert.Equal(1, PlayerPrefs.GetInt("stage" + (stage + 1) + "_release"));
	}

	// A drawer or a box: closed, open.
	static BgObjEventList Pair(GameObject room)
	{
		return new BgObjEventList { StageScene.Event(room, "閉"), StageScene.Event(room, "開") };
	}

	static bool Open(BgObjEventList pair)
	{
		// Open means the closed object is hidden and the open one shown; any other mix counts as
		// not open.
		return !pair[0].IsActive && pair[1].IsActive;
	}

	static T Off<T>(T c) where T : Component
	{
		// Hides the component's object and returns the component, so it can be built inline.
		c.gameObject.SetActive(false);
		return c;
	}

	// Four item slots, drawing the icons named.
	static List<SpriteRenderer> Bar(StageScene x, params string[] icons)
	{
		// Only the icons named here exist, so Icons can tell items apart by sprite name.
		var slots = new List<SpriteRenderer>();
		for (int i = 0; i < 4; i++)
		{
			slots.Add(StageScene.Child<SpriteRenderer>(x.ui, "slot" + i));
		}
		Set(x.item, "slots", slots, "icons", icons.Select(name =>
		{
			Sprite icon = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
			icon.name = name;
			return icon;
		}).ToList());
		return slots;
	}

	static string Icons(List<SpriteRenderer> slots)
	{
		// Only enabled slots count, so the result lists what the bar draws, in slot order.
		return string.Join(",", slots.Where(r => r.enabled).Select(r => r.sprite.name));
	}

	// The phone's up screen: light off, the QR app closed, no code shown.
	static SmartPhone Phone(StageScene x)
	{
		GameObject go = StageScene.Obj(x.up.gameObject, "スマホ");
		SpriteRenderer light = StageScene.Child<SpriteRenderer>(go, "light"), code = StageScene.Child<SpriteRenderer>(go, "code");
		// Both renderers start off, so the tests can see the light and the QR code come on.
		light.enabled = code.enabled = false;
		return StageScene.Add<SmartPhone>(go, "icon", StageScene.Obj(go, "icon"), "applis", new GameObjectList { StageScene.Obj(go, "qr") },
			"light", light, "lightswitch", StageScene.Child<UpObjEvent>(go, "switch"), "lightswitch_target", StageScene.Obj(go, "on").transform, "qrcode", code);
	}

	[Fact]
	public void Stage02CameraWipedDrainageTiedPictureDrawerAndDoorOpened()
	{
		var item = new Stage02.Item();
		BgObjEventList drawers = null;
		SpriteRenderer dirt = null;
		UpObjEvent knot = null;
		Text3DLock picture = null, door = null;
		Animation anima = null;
		List<SpriteRenderer> bar = null;
		Stage02 stage = Play<Stage02>(x =>
		{
			// The three views share one level group; the painting's lock view is looked up later
			// through s.rooms.
			GameObject hall = x.Room("1F_廊下A", "廊下A"), painting = x.Room("1F_廊下A", "廊下Aの絵画");
			x.Room("1F_廊下A", "廊下Aの絵画のロック");
			drawers = Pair(painting);
			Set(x.behavior, "bg03", new StageBehavior.Bg03 { picture_drawers = drawers });
			item.cloth = StageScene.Event(hall, "cloth");
			item.digicame = StageScene.Event(hall, "digicame");
			item.envelope = StageScene.Event(hall, "envelope");
			// The water drainage tweens down when revealed. Its collider starts off, and the test
			// waits for it to come on.
			item.water_drainage = StageScene.Child<TweenObject>(painting, "水引", "to", Vector3.down);
			item.water_drainage.gameObject.AddComponent<BoxCollider2D>().enabled = false;
			dirt = StageScene.Child<SpriteRenderer>(x.root, "dirt");
			// The dirt fades from alpha 1. Its tween starts disabled and calls DigiCameTweenFinish
			// when done.
			var wipe = StageScene.Add<SpriteGroupTweenAlpha>(dirt.gameObject, "_from", 1f, "interval", 0.1f, "tween_groups", new List<SpriteRenderer> { dirt });
			wipe.enabled = false;
			wipe.OnFinish.AddPersistentListener(((Stage02)x.manager).DigiCameTweenFinish);
			knot = StageScene.Child<UpObjEvent>(StageScene.Obj(x.up.gameObject, "ご祝儀袋"), "水引");
			knot.gameObject.AddComponent<SpriteRenderer>().enabled = false;
			picture = Dials(x.root, "0123456789", 3);
			door = Dials(x.root, AZ, 4);
			anima = Anim<Animation>(x.root, "door");
			bar = Bar(x, "item_2_cloth", "item_2_dirt", "item_2_camera", "item_2_water_drainage", "item_2_envelope_01", "item_2_envelope_02");
			Set(x.manager, "item", item, "digicame_dirt", wipe, "water_drainage", knot, "picture_lock", picture, "door_lock", door, "door", anima);
		});

		// Taking the cloth and camera, then holding and using the cloth, fades the dirt to alpha
		// 0. The cloth and dirt icons leave the bar, so only the camera is drawn.
		stage.OnGetCloth();
		stage.OnGetDigiCame();
		Hold("ハンカチ");
		stage.OnUseCloth();
		Read(() => !s.bg.IsColl);
		Assert.Equal(0f, dirt.color.a);
		Assert.Equal("item_2_camera", Icons(bar));
		Assert.Equal("カメラの汚れが取れた。", s.text.text);

		s.behavior.OnBgUpShow("廊下Aの絵画");
		stage.OnPictureDrawer();
		Assert.True(s.rooms["廊下Aの絵画のロック"].activeSelf);
		// Dials at 6, 2, 3 are not the answer, and room taps stay off. One more turn on dial 2
		// makes 6, 2, 4, which solves the lock, returns to the painting and opens the drawer.
		Press(picture.OnButtonKey, 6, 2, 3);
		Assert.False(picture.IsAnswer);
		Assert.False(s.bg.IsColl);
		picture.OnButtonKey(2);
		Read(() => !s.bg.IsColl);
		Assert.True(s.rooms["廊下Aの絵画"].activeSelf);
		Assert.True(Open(drawers));
		Assert.True(EngineLoop.RunUntil(() => item.water_drainage.IsColl));
		Assert.Equal(Vector3.down, item.water_drainage.transform.localPosition);

		// Using the water drainage shows the tied knot in the gift envelope's close-up and leaves
		// the camera and the second envelope in the bar.
		stage.OnGetWaterDrainage();
		stage.OnGetEnvelope();
		Hold("水引");
		stage.OnUseWaterDrainage();
		Assert.True(knot.IsRender);
		Assert.True(knot.transform.parent.gameObject.activeSelf);
		Assert.Equal("item_2_camera,item_2_envelope_02", Icons(bar));

		// WING on the four door dials starts the door clip.
		Enter(door, "WING");
		Read(() => anima.isPlaying);
		Played(anima, "DoorAnimaFinish");
		Cleared(2);
	}

	[Fact]
	public void Stage03BatteriesFreeTheKeyPiecesAndBallOpenTheDrawerAndTheKeyTheDoor()
	{
		// batterys starts empty and is filled by the build callback.
		var item = new Stage03.Item { batterys = new BgObjEventList() };
		var cells = new SpriteRenderList();
		var pieces = new BgObjEventList();
		var covers = new GameObjectList();
		BgObjEventList shelfs = null;
		Animation arm = null, door = null;
		List<SpriteRenderer> bar = null;
		Stage03 stage = Play<Stage03>(x =>
		{
			GameObject recept = x.Room("1F_受付", "受付"), wall = x.Room("1F_受付", "廊下Aの壁");
			for (int i = 0; i < 2; i++)
			{
				item.batterys.Add(StageScene.Event(recept, "battery" + i));
				cells.Add(StageScene.Child<SpriteRenderer>(x.root, "cell" + i));
				cells[i].enabled = false;
				covers.Add(StageScene.Obj(wall, "cover" + i));
			}
			for (int i = 0; i < 3; i++)
			{
				pieces.Add(StageScene.Event(wall, "piece" + i));
				// The three pieces start at x = -1, 0 and 1.
				pieces[i].Position = new Vector3(i - 1, 0, 0);
			}
			item.key = StageScene.Event(recept, "key");
			// The key cannot be tapped until the arm's clip has ended.
			item.key.IsColl = false;
			shelfs = Pair(wall);
			Set(x.behavior, "bg03", new StageBehavior.Bg03 { shelfs = shelfs });
			BgObjEvent ev = StageScene.Event(x.Room("1F_受付", "受付の玉"), "ball");
			// The ball's collider is 4 by 4 units, enough to keep the whole drag on it.
			ev.GetComponent<BoxCollider2D>().size = Vector2.one * 4;
			BallRotate ball = ev.gameObject.AddComponent<BallRotate>();
			Set(ev, "downevent", On(ball.OnRotateStart), "moveevent", On(ball.OnRotate));
			arm = Anim<Animation>(x.root, "arm");
			door = Anim<Animation>(x.root, "door");
			bar = Bar(x, "item_3_battery_01", "item_3_battery_02", "item_3_key");
			Set(x.manager, "item", item, "batterys", cells, "bgpieces", pieces, "shelfdrawers", covers, "ball", ball, "dollarm", arm, "door", door);
		});

		// Battery B goes in first and leaves the bag; A, picked up after, runs the arm.
		stage.OnGetBattery(1);
		Hold("電池B");
		stage.OnUseBattery();
		// Battery B's icon is gone and A has not been taken yet, so the bar draws nothing.
		Assert.Equal("", Icons(bar));
		stage.OnGetBattery(0);
		Hold("電池A");
		stage.OnUseBattery();
		Played(arm, "DollAnimaFinish");
		Read(() => !s.bg.IsColl);
		// After the arm clip, both cells show and the key becomes tappable.
		Assert.True(cells.All(c => c.enabled));
		Assert.True(item.key.IsColl);

		// The finger turns the ball a little past half round clockwise: right of it, below, left and just above.
		s.behavior.OnBgUpShow("受付の玉");
		StageScene.Touch(TouchPhase.Began, 434);
		StageScene.Touch(TouchPhase.Moved, 320, 454);
		StageScene.Touch(TouchPhase.Moved, 206, 569);
		// Closing the ball's close-up after this turn leaves st3_shelf_ok unset.
		s.manager.OnBgUpClose();
		Assert.False(Session.GetBool("st3_shelf_ok"));

		// A piece move blocks room taps until it settles. After the four taps the pieces end at x
		// = 1, -1, 0. Once taps return, the shelf is open and every cover is hidden.
		stage.OnPiece(0);
		Assert.True(EngineLoop.RunUntil(() => !s.bg.IsColl));
		stage.OnPiece(2);
		stage.OnPiece(1);
		Assert.True(EngineLoop.RunUntil(() => !s.bg.IsColl));
		stage.OnPiece(2);
		Assert.Equal(new[] { 1f, -1f, 0f }, pieces.Select(p => p.Position.x));
		Assert.True(s.bg.IsColl);
		Assert.True(EngineLoop.RunUntil(() => !s.bg.IsColl));
		Assert.True(Open(shelfs));
		Assert.DoesNotContain(covers, c => c.activeSelf);

		stage.OnGetKey();
		Hold("鍵");
		stage.OnUseKey();
		Read(() => door.isPlaying);
		Played(door, "DoorAnimaFinish");
		Cleared(3);
	}

	[Fact]
	public void Stage04PhoneLightShowsTheChartShelfLockAnyOrderColourLockInOrder()
	{
		var item = new Stage04.Item();
		BgObjEvent chart = null;
		SmartPhone phone = null;
		SpriteLock shelf = null;
		ColorLock colours = null;
		BgObjEventList wood = null;
		Animation door = null;
		var pieces = new List<SpriteRenderer>();
		Stage04 stage = Play<Stage04>(x =>
		{
			GameObject recept = x.Room("1F_受付", "受付"), chair = x.Room("1F_受付", "控室の椅子");
			// One phone to pick up, a chart that shows only with the light on, and a three-button
			// sprite lock over six sprites.
			item.smartphones = new BgObjEventList { StageScene.Event(recept, "phone") };
			item.seating_chart = StageScene.Event(chair, "座席表");
			chart = Off(StageScene.Event(chair, "chart"));
			phone = Phone(x);
			var sprites = new SpriteList();
			var buttons = new ButtonSpriteList();
			for (int i = 0; i < 6; i++)
			{
				sprites.Add(Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
			}
			for (int i = 0; i < 3; i++)
			{
				buttons.Add(StageScene.Child<SpriteRenderer>(x.root, "button" + i).gameObject.AddComponent<ButtonSprite>());
				pieces.Add(StageScene.Child<SpriteRenderer>(x.root, "piece" + i));
			}
			shelf = StageScene.Child<SpriteLock>(x.root, "ShelfLock", "sprites", sprites, "buttons", buttons);
			colours = StageScene.Child<ColorLock>(x.root, "DoorLock", "colors", new List<Color> { Color.white, Color.red, Color.green, Color.blue, Color.black }, "pieces", pieces);
			wood = Pair(x.Room("1F_受付", "廊下Aの棚"));
			Set(x.behavior, "bg03", new StageBehavior.Bg03 { woodshelfs = wood });
			door = Anim<Animation>(x.root, "door");
			Set(x.manager, "item", item, "smartphone", phone, "seating_chart", chart, "shelf_lock", shelf, "door_lock", colours, "door", door);
		});

		stage.OnGetSmartPhone();
		Hold("スマホ");
		stage.OnChair();
		// Without the light, the chair gives only a line of text and the chart stays hidden.
		Assert.True(EngineLoop.RunUntil(() => s.text.text == "暗くてよく見えない。"));
		Assert.False(chart.IsActive);
		// With the light on, the chair shows the chart and opens no text.
		phone.OnLightSwitch();
		stage.OnChair();
		Assert.True(chart.IsActive);
		Assert.False(s.window.IsActive);
		// UpClose: the phone's close-up goes, and room taps come back.
		StageScene.Tap(520, 68);

		// Buttons pressed 5, 3 and 2 times solve the shelf lock, and the wood shelf is open once
		// taps return.
		Press(shelf.OnButtonKey, 5, 3, 2);
		Read(() => !s.bg.IsColl);
		Assert.True(Open(wood));

		// Taps of 3, 4, 0 leave the colour lock unsolved. Taps of 2, 0, 3 after them solve it,
		// with the third piece blue, and the door clip starts.
		Press(colours.OnPiece, 3, 4, 0);
		Assert.False(colours.IsAnswer);
		Press(colours.OnPiece, 2, 0, 3);
		Assert.Equal(Color.blue, pieces[2].color);
		Read(() => door.isPlaying);
		Played(door, "DoorAnimaFinish");
		Cleared(4);
	}

	[Fact]
	public void Stage05ScissorsGiveTheStepladderTheStopperOpensItPlacedItShowsTheShelfWISHClears()
	{
		var item = new Stage05.Item();
		var steps = new UpObjEventList();
		BgObjEvent rope = null, ladder = null;
		Animation stopper = null, door = null;
		Text3DLock doorlock = null;
		List<SpriteRenderer> bar = null;
		Stage05 stage = Play<Stage05>(x =>
		{
			GameObject hall = x.Room("1F_廊下B", "廊下B");
			x.Room("1F_廊下B", "控室の壁棚");
			rope = StageScene.Event(hall, "rope");
			// The placed ladder is in the room but not drawn until it is used.
			ladder = StageScene.Event(hall, "placed");
			ladder.GetComponent<SpriteRenderer>().enabled = false;
			item.scissors = StageScene.Event(hall, "ハサミ");
			item.stepladder = StageScene.Event(hall, "脚立");
			GameObject up = StageScene.Obj(x.up.gameObject, "脚立");
			steps.Add(StageScene.Child<UpObjEvent>(up, "closed"));
			// The open ladder's close-up starts hidden.
			steps.Add(Off(StageScene.Child<UpObjEvent>(up, "open")));
			stopper = Anim<Animation>(x.root, "stopper");
			door = Anim<Animation>(x.root, "door");
			doorlock = Dials(x.root, AZ, 4);
			bar = Bar(x, "item_4_smartphone", "item_5_scissors", "item_5_stepladder", "item_5_stepladder_02");
			Set(x.manager, "item", item, "bgrope", rope, "stepladder_stper", stopper, "stepladders", steps, "bgstepladder", ladder, "door_lock", doorlock, "door", door);
		});

		stage.OnGetScissors();
		Hold("ハサミ");
		// Cutting the rope removes it and the ladder pickup, and the ladder joins the bar.
		stage.OnUseScissors();
		Read(() => !s.up.IsColl);
		Assert.False(rope.IsActive);
		Assert.False(item.stepladder.IsActive);
		Assert.Equal("item_4_smartphone,item_5_stepladder", Icons(bar));

		// Opening the stopper swaps the close-up to the open ladder and its icon to the second
		// ladder.
		stage.OnStepladderStper();
		Played(stopper, "StepladderStperAnimaFinish");
		Read(() => !s.up.IsColl);
		Assert.False(steps[0].IsActive);
		Assert.True(steps[1].IsActive);
		Assert.Equal("item_4_smartphone,item_5_stepladder_02", Icons(bar));

		Hold("脚立");
		// The first use places the ladder, drawn but not tappable, and takes it out of the bar;
		// the second use climbs it to the wall shelf.
		stage.OnUseStepladder();
		Assert.True(ladder.IsRender);
		Assert.False(ladder.IsColl);
		Assert.Equal("item_4_smartphone", Icons(bar));
		stage.OnUseStepladder();
		Assert.True(s.rooms["控室の壁棚"].activeSelf);

		Enter(doorlock, "WISH");
		Read(() => door.isPlaying);
		Played(door, "DoorAnimaFinish");
		Cleared(5);
	}

	[Fact]
	public void Stage06BagGlassesCakeQRScanSUNNYDrawerKeyAndDoor()
	{
		var item = new Stage06.Item();
		var masks = new TransformList();
		var targets = new TransformList();
		Drink drink = null;
		SpriteRenderer doll = null;
		SmartPhone phone = null;
		Text3DLock drawerlock = null;
		BgObjEventList glass = null, shelf = null;
		Animation cake = null, door = null;
		Stage06 stage = Play<Stage06>(x =>
		{
			var manager = (Stage06)x.manager;
			GameObject hall = x.Room("1F_披露宴", "披露宴"), qr = x.Room("1F_披露宴", "QRアップ"), wall = x.Room("1F_披露宴", "控室の壁棚");
			x.Room("1F_披露宴", "控室の壁棚のロック");
			item.bag = StageScene.Event(hall, "bag");
			GameObject bag = StageScene.Obj(x.up.gameObject, "バッグ");
			item.memo = StageScene.Child<UpObjEvent>(bag, "memo");
			item.bottle = StageScene.Child<UpObjEvent>(bag, "bottle");
			item.doll = StageScene.Event(hall, "doll");
			item.key = StageScene.Child<TweenObject>(wall, "key", "to", Vector3.down);
			item.key.gameObject.AddComponent<BoxCollider2D>().enabled = false;
			for (int i = 0; i < 5; i++)
			{
				// Five levels at heights 0 to 4, and four glasses, all starting at level 0.
				targets.Add(StageScene.Obj(x.root, "level" + i, 0, i).transform);
				if (i < 4)
				{
					masks.Add(StageScene.Obj(x.root, "mask" + i).transform);
				}
			}
			drink = StageScene.Child<Drink>(x.root, "Drink", "masks", masks, "targets", targets, "indexs", new List<int> { 0, 0, 0, 0 });
			doll = StageScene.Child<SpriteRenderer>(hall, "cakedoll");
			doll.enabled = false;
			// On the QR close-up the phone is dragged until its scanner covers the code.
			BgObjEvent drag = StageScene.Event(qr, "phone");
			// The group's list holds only the draggable phone.
			Set(x.groups["1F_披露宴"], "list", new List<BgObjEvent> { drag });
			Set(drag, "downevent", On(manager.OnQRCodeDown), "upevent", On(manager.OnQRCodeRelease));
			BoxCollider2D scanner = StageScene.Child<BoxCollider2D>(drag.gameObject, "scanner"), code = StageScene.Child<BoxCollider2D>(qr, "code"), area = StageScene.Child<BoxCollider2D>(qr, "area");
			// The code sits 1.5 units right of the phone and is small, so the scanner must reach
			// it.
			code.transform.localPosition = new Vector3(1.5f, 0, 0);
			code.size = Vector2.one * 0.5f;
			area.size = Vector2.one * 8;
			// Layer 2 is Unity's Ignore Raycast layer, so taps pass through these colliders to the
			// phone.
			scanner.gameObject.layer = code.gameObject.layer = area.gameObject.layer = 2;
			phone = Phone(x);
			drawerlock = Dials(x.root, AZ, 5);
			glass = Pair(x.Room("1F_披露宴", "披露宴のグラス棚"));
			shelf = Pair(wall);
			Set(x.behavior, "bg05", new StageBehavior.Bg05 { drawers = shelf }, "bg06", new StageBehavior.Bg06 { drawers = glass });
			cake = Anim<Animation>(x.root, "cake");
			door = Anim<Animation>(x.root, "door");
			Set(manager, "item", item, "drink", drink, "cake", cake, "qrscanrange", scanner, "qrcode", code, "drawer_lock", drawerlock,
				"smartphone", phone, "door", door, "dragobj", drag, "dragrange", area);
		});

		stage.OnGetBag();
		Hold("バッグ");
		// The bag stays in hand while the memo is taken and leaves once the bottle is also out.
		stage.OnGetMemo();
		Assert.True(Session.GetBool("バッグ"));
		stage.OnGetBottole();
		Assert.False(Session.GetBool("バッグ"));

		Hold("ボトル");
		// Glasses set to levels 4, 3, 1 and 2 solve the drink, and the last mask ends at target 2.
		Press(drink.OnLiquid, 4, 3, 1, 2);
		Assert.True(drink.IsAnswer);
		Read(() => !s.bg.IsColl);
		Assert.True(Open(glass));
		Assert.Equal(targets[2].localPosition, masks[3].localPosition);

		stage.OnGetDoll();
		Hold("人形");
		// With the doll in hand, the cake tap places it and plays the cake clip; after the clip,
		// the cake line shows.
		stage.OnCake(doll);
		Assert.True(doll.enabled);
		Played(cake, "CakeAnimaFinish");
		Read(() => !s.bg.IsColl);
		Assert.Equal("ケーキがせり上がってきた！", s.text.text);

		// With the QR app open and the phone in hand, the cake tap goes to the QR close-up.
		phone.OnAppli(0);
		Hold("スマホ");
		stage.OnCake(doll);
		Assert.True(s.rooms["QRアップ"].activeSelf);
		StageScene.Touch(TouchPhase.Began);
		// A drag of 170.4 pixels is 170.4 × 10 / 1136 = 1.5 units at StageScene.Unit, which puts
		// the scanner on the code.
		StageScene.Touch(TouchPhase.Moved, 490.4f);
		StageScene.Touch(TouchPhase.Ended, 490.4f);
		// On release, room taps go off. They come back once the close-up shows the code on the
		// phone.
		Assert.True(s.bg.IsColl);
		Read(() => !s.up.IsColl);
		Assert.True(phone.qrcode.enabled);
		Assert.True(phone.gameObject.activeSelf);
		Assert.Equal("QRコードを読み込んだ。", s.text.text);
		// UpClose: the phone's close-up goes, and room taps come back.
		StageScene.Tap(520, 68);

		s.behavior.OnBgUpShow("控室の壁棚");
		stage.OnWallDrawer();
		Assert.True(s.rooms["控室の壁棚のロック"].activeSelf);
		// SUNNY on five dials opens the wall shelf; the key then slides down and becomes tappable.
		Enter(drawerlock, "SUNNY");
		Read(() => !s.bg.IsColl);
		Assert.True(Open(shelf));
		Assert.True(EngineLoop.RunUntil(() => item.key.IsColl));
		stage.OnGetKey();
		Hold("鍵");
		stage.OnUseKey();
		Read(() => door.isPlaying);
		Played(door, "DoorAnimaFinish");
		Cleared(6);
	}

	[Fact]
	public void Stage07BouquetArrowAngelBalloonsAndMARRYRing()
	{
		var item = new Stage07.Item();
		SpriteRenderer arrow = null, uparrow = null;
		Animator angel = null;
		ParticleSystem balloons = null;
		Text3DLock boxlock = null;
		BgObjEventList box = null;
		GameObject ring = null;
		Stage07 stage = Play<Stage07>(x =>
		{
			GameObject garden = x.Room("1F_ガーデン", "ガーデン");
			item.bouquet = StageScene.Event(garden, "bouquet");
			arrow = StageScene.Child<SpriteRenderer>(garden, "arrow");
			uparrow = StageScene.Child<SpriteRenderer>(x.root, "uparrow");
			arrow.enabled = uparrow.enabled = false;
			// The angel's controller holds its single clip, so Played can watch it.
			angel = Anim<Animator>(x.root, "angel");
			angel.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { angel.clip } };
			balloons = StageScene.Child<ParticleSystem>(x.root, "balloons");
			boxlock = Dials(x.root, AZ, 5);
			box = Pair(x.Room("1F_ガーデン", "受付の箱"));
			Set(x.behavior, "bg04", new StageBehavior.Bg04 { boxs = box });
			ring = StageScene.Obj(x.up.gameObject, "指輪A");
			Set(x.manager, "item", item, "bg_arrow", arrow, "bgup_arrow", uparrow, "angel", angel, "box_lock", boxlock, "smallballoon", balloons);
		});

		stage.OnGetBouquet();
		stage.OnGetArrow();
		// Taking the arrow from the bouquet shows a line of text.
		Assert.True(EngineLoop.RunUntil(() => s.text.text == "ブーケの中に矢が入っていた。"));
		Hold("天使の矢");
		// Using the arrow shows it in the close-up until the angel clip ends.
		stage.OnUseArrow();
		Assert.True(uparrow.enabled);
		Played(angel, "AngelAnimaFinish");
		// The first finish releases 30 balloons, moves the arrow into the room and leaves taps
		// off.
		Assert.Equal(30, balloons.particleCount);
		Assert.True(arrow.enabled);
		Assert.False(uparrow.enabled);
		Assert.True(s.bg.IsColl);
		// A second finish message pops the balloons and brings taps back, with the particle count
		// unchanged.
		s.manager.SendMessage("AngelAnimaFinish");
		Read(() => !s.bg.IsColl);
		Assert.Equal("風船が割れた！", s.text.text);
		Assert.Equal(30, balloons.particleCount);

		// MARRY on five dials opens the box and shows the ring's close-up, and the stage clears.
		Enter(boxlock, "MARRY");
		Read(() => ring.activeSelf);
		Assert.True(Open(box));
		Cleared(7);
	}
}
