/*
 * Plays the opening and the ending scenes through a minimal scene built by Load. That scene holds
 * a toolbar, a text window with its label, and the scene's own component, whose serialized fields
 * each test supplies. The tests step frames, skip or tap through the text, and check which parts
 * show, what the label reads, the saved preferences and which scene ends active. The opening ends
 * by loading Stage01 and the ending by going Home, so Load registers both as empty scenes.
 */
using System;
using System.IO;
using System.Linq;
using EscapeSystem;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using _EscapeGames;
using Xunit;

/// <summary>
/// The opening and the ending scenes, played through with their toolbar and text window.
/// </summary>
public class OpeningEndingTests
{
	/// <summary>
	/// Both are set when the scene builder runs, so Read and the tests may use them only after Load
	/// has returned.
	/// </summary>
	UILabel text;
	UITextWindow window;

	// Loads the scene name holding T, its toolbar and text window, and the fields fields gives.
	T Load<T>(string name, Func<T, GameObject, object[]> fields) where T : MonoBehaviour
	{
		EngineLoop.Reset();
		EngineLoop.AddScene("Home", () => { });
		EngineLoop.AddScene("Stage01", () => { });
		T t = null;
		EngineLoop.AddScene(name, () =>
		{
			// The root is built inactive so nothing wakes before the fields below are in place.
			var root = new GameObject(name);
			root.SetActive(false);
			GameObject bar = StageScene.Obj(root, "ToolBar");
			var bottom = StageScene.Child<UIBottombar>(bar, "Bottom");
			EngineLoop.SetField(bottom.UpClose, "_button", StageScene.Child<UIBasicSprite>(bar, "UpClose"));
			EngineLoop.SetField(bottom.BgUpClose, "_button", StageScene.Child<UIBasicSprite>(bar, "BgUpClose"));
			text = StageScene.Child<UILabel>(root, "Text");
			window = StageScene.Child<UITextWindow>(root, "TextWindow", "body", StageScene.Obj(root, "Body"), "textlabel", text,
				"textdata", ScriptableObject.CreateInstance<TextDataAsset>());
			t = StageScene.Child<T>(root, name, "toolbar", StageScene.Add<UIToolBar>(bar, "topbar", StageScene.Child<UITopbar>(bar, "Top"), "bottombar", bottom),
				"textwindow", window);
			// The callback runs after t exists, so it can target t, as the opening's tween finish
			// does, and it can use window.
			object[] values = fields(t, root);
			for (int i = 0; i < values.Length; i += 2)
			{
				EngineLoop.SetField(t, (string)values[i], values[i + 1]);
			}
			root.SetActive(true);
		});
		// Loading runs the builder; the one frame then lets the new objects wake before t is
		// handed back.
		SceneManager.LoadScene(name);
		EngineLoop.Frame();
		return t;
	}

	static GameObject Hidden(GameObject parent, string name)
	{
		GameObject go = StageScene.Obj(parent, name);
		go.SetActive(false);
		return go;
	}

	static bool Until(Func<bool> condition)
	{
		// Gives up after 1000 frames and then returns false, which each test asserts against.
		return EngineLoop.RunUntil(condition, 1000);
	}

	// Taps the text window every frame until the condition holds.
	bool Read(Func<bool> condition)
	{
		return Until(() =>
		{
			window.OnTap();
			return condition();
		});
	}

	[Fact]
	public void OpeningTypesAndSkipsTheFirstTextShowsOP1ToOP3AndLoadsStage01()
	{
		var first = new Opening.FirstEventObj();
		var op1 = new Opening.Op1Obj();
		var op2 = new Opening.Op2Obj();
		// The first text in two parts: the shipped data and one more line.
		string data = Path.Combine(Path.GetTempPath(), "opening-" + Guid.NewGuid().ToString("N") + ".txt");
		// The shipped text plus one appended tab-separated line, which the first text is expected
		// to end with.
		File.WriteAllText(data, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "EscapeSystem/TextData.txt")) + "OP\tイベント開始\t0.05\t差出人はない。\n");
		Opening opening = Load<Opening>("Opening", (o, root) =>
		{
			EngineLoop.SetField(window.GetData, "datapath", data);
			first.label = StageScene.Child<UILabel>(StageScene.Child<UIWidget>(root, "First").gameObject, "Label");
			op1.body = Hidden(root, "OP1");
			op2.body = Hidden(root, "OP2");
			op2.bg = StageScene.Child<TweenPosition>(op2.body, "Bg");
			op2.bg.to = Vector3.left;
			op2.bg.enabled = false;
			op2.bg.onFinished.Add(new EventDelegate(o, "OP2End"));
			return new object[] { "firstevent", first, "op1", op1, "op2", op2 };
		});

		// The label types the text out, so it is caught part way; the skip must then finish it
		// within five frames.
		Assert.True(Until(() => first.label.text == "招待状が届いた。差"));
		opening.FirstEventSkip();
		Assert.True(EngineLoop.RunUntil(() => first.label.text == "招待状が届いた。差出人はない。", 5));
		// The temp file is removed once the first text has been read from it. Thirty idle frames
		// then leave OP1 hidden, because the opening waits for a second skip.
		File.Delete(data);
		EngineLoop.Frames(30);
		Assert.False(op1.body.activeSelf);

		opening.FirstEventSkip();
		// The second skip moves the story into the text window and OP1 and hides the first panel;
		// each tap reading on advances to the next view.
		Assert.True(Until(() => text.text == "式場に着いた。"));
		Assert.True(op1.body.activeSelf);
		Assert.False(first.label.parent.gameObject.activeSelf);
		Assert.True(Read(() => text.text == "誰もいないようだ。"));
		Assert.True(op2.body.activeSelf);
		Assert.False(op1.body.activeSelf);
		Assert.True(Read(() => text.text == "扉が閉まってしまった！"));
		Assert.Equal(Vector3.left, op2.bg.transform.localPosition);
		// gameplay stays 0 until Stage01 is reached, and then reads 1.
		Assert.Equal(0, PlayerPrefs.GetInt("gameplay"));
		Assert.True(Read(() => SceneManager.GetActiveScene().name == "Stage01"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameplay"));
	}

	[Fact]
	public void EndingSavesAndLogsTheClearTypesItsTextReviewsAndGoesHome()
	{
		var first = new Ending.FirstEventObj();
		GameObject review = null;
		Ending ending = Load<Ending>("Ending", (e, root) =>
		{
			first.body = StageScene.Obj(root, "First");
			first.label = StageScene.Child<UILabel>(StageScene.Obj(first.body, "Panel"), "Label");
			first.machine = Hidden(first.body, "Machine");
			first.arm = Hidden(first.body, "Arm");
			review = StageScene.Obj(root, "Review");
			var gui = StageScene.Child<TweenAlpha>(root, "Gui");
			gui.enabled = false;
			return new object[] { "firstevent", first, "review", review, "gui", gui };
		});

		// The clear is saved and exactly one log entry is sent as soon as the ending scene starts.
		Assert.Equal(1, PlayerPrefs.GetInt("stage8_clear"));
		ActTransmission.PostData log = ActTransmission.DataTransmission.Sent.Single();
		Assert.Equal("clearstage", log.Key);
		Assert.Equal(8, log.Value);

		// The label is caught at three points of its typing; the last one lacks the trailing blank
		// lines.
		Assert.True(Until(() => first.label.text == "外に"));
		Assert.True(Until(() => first.label.text == "外に出られた。\n\n"));
		Assert.True(Until(() => first.label.text == "外に出られた。"));
		ending.FirstEventSkip();
		Assert.True(Until(() => first.arm.activeSelf));
		Assert.False(first.label.transform.parent.gameObject.activeSelf);
		Assert.True(first.machine.activeSelf);

		// The review URL comes from the data ILoad fetches, so the test waits for it before
		// tapping review.
		CoroutineCommon.Start(LoadXmlUtility.ILoad(true));
		Assert.True(Until(() => Act.ActData.GetString("reviewurl") != string.Empty));
		// Review hides its button, records in the preference that it was used and opens the URL
		// exactly once.
		ending.OnReview();
		Assert.False(review.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("レビュー"));
		Assert.Equal(Act.ActData.GetString("reviewurl"), Application.OpenedURLs.Single());

		ending.OnHome();
		Assert.True(Until(() => SceneManager.GetActiveScene().name == "Home"));
	}
}
