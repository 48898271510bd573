/*
 * Drives three lock components directly, with no stage scene around them. Each test builds its
 * lock with Make so the fields are in place before the lock wakes. It records what OnCheck reports
 * after every press and checks both the reports and what the buttons show. Setting IsAnswer to
 * true is checked last in each test: after it, presses must neither report nor change anything.
 */
using System.Collections.Generic;
using EscapeSystem;
using StageExtension;
using UnityEngine;
using Xunit;

public class EscapeSystemTests
{
	// A component as a scene holds it: its fields are set before Awake.
	static T Make<T>(params object[] fields) where T : Component
	{
		// The object starts inactive so AddComponent does not run Awake yet; fields come as name,
		// value pairs, and Awake runs only at SetActive(true).
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			EngineLoop.SetField(c, (string)fields[i], fields[i + 1]);
		}
		go.SetActive(true);
		return c;
	}

	static T With<T>(string name) where T : Component
	{
		var go = new GameObject(name);
		// The SpriteRenderer is added first because the button components read their sprite or
		// colour through it.
		go.AddComponent<SpriteRenderer>();
		return go.AddComponent<T>();
	}

	static Sprite NewSprite(string name)
	{
		Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		sprite.name = name;
		return sprite;
	}

	[Fact]
	public void SpriteLockStepsEachButtonThroughTheSpritesAndWraps()
	{
		EngineLoop.Reset();
		var sprites = new SpriteList { NewSprite("a"), NewSprite("b"), NewSprite("c") };
		var buttons = new ButtonSpriteList { With<ButtonSprite>("0"), With<ButtonSprite>("1") };
		SpriteLock spritelock = Make<SpriteLock>("sprites", sprites, "buttons", buttons);
		var reports = new List<string>();
		spritelock.OnCheck += keys => reports.Add(string.Join(",", keys));

		// Both buttons start on sprite 0. Button 1 goes to 1, then 2; button 0 goes to 1; then
		// button 1 wraps from 2 to 0, as there are three sprites. Each report lists every button's
		// index.
		spritelock.OnButtonKey(1);
		spritelock.OnButtonKey(1);
		spritelock.OnButtonKey(0);
		spritelock.OnButtonKey(1);

		Assert.Equal(new[] { "0,1", "0,2", "1,2", "1,0" }, reports);
		Assert.Equal("b", buttons[0].GetSprite.name);
		Assert.Equal("a", buttons[1].GetSprite.name);

		spritelock.IsAnswer = true;
		spritelock.OnButtonKey(0);
		Assert.Equal(4, reports.Count);
		Assert.Equal("b", buttons[0].GetSprite.name);
	}

	[Fact]
	public void SpriteColorLockReportsTheJoinedKeysAndColoursThePiece()
	{
		EngineLoop.Reset();
		var colors = new List<Color> { Color.red, Color.green, Color.blue };
		var buttons = new List<BgObjEvent> { With<BgObjEvent>("0"), With<BgObjEvent>("1"), With<BgObjEvent>("2") };
		SpriteColorLock colorlock = Make<SpriteColorLock>("colors", colors, "buttons", buttons, "pushkeys", new List<int> { 0, 0, 0 });
		var reports = new List<string>();
		colorlock.OnCheck += value => reports.Add(value);

		// Every piece starts at its pushkeys entry, 0. Piece 1 goes to green, and piece 2 steps
		// through green and blue, then wraps to red. Each report joins all three indices into one
		// string.
		colorlock.OnPiece(1);
		colorlock.OnPiece(2);
		colorlock.OnPiece(2);
		colorlock.OnPiece(2);

		Assert.Equal(new[] { "010", "011", "012", "010" }, reports);
		Assert.Equal(Color.green, buttons[1].GetSpriteRenderer.color);
		Assert.Equal(Color.red, buttons[2].GetSpriteRenderer.color);

		colorlock.IsAnswer = true;
		colorlock.OnPiece(1);
		Assert.Equal(4, reports.Count);
		Assert.Equal(Color.green, buttons[1].GetSpriteRenderer.color);
	}

	[Fact]
	public void DrinkFillsOnlyWhileTheBottleIsInHandAndUntilSolved()
	{
		EngineLoop.Reset();
		Session.Clear();
		var targets = new TransformList();
		// Target i sits at height i, so a mask's y shows which level it was moved to.
		for (int i = 0; i < 3; i++)
		{
			Transform target = new GameObject("target" + i).transform;
			target.localPosition = new Vector3(0, i, 0);
			targets.Add(target);
		}
		var masks = new TransformList { new GameObject("mask0").transform, new GameObject("mask1").transform };
		// The two glasses start at levels 0 and 2.
		Drink drink = Make<Drink>("masks", masks, "targets", targets, "indexs", new List<int> { 0, 2 });
		var reports = new List<string>();
		drink.OnCheck += levels => reports.Add(string.Join(",", levels));
		ItemManager items = Make<ItemManager>();
		items.Init(null);
		items.ItemGet("item_6_memo", "メモ");
		items.ItemGet("item_6_bottle", "ボトル");

		// Nothing is in hand yet, so the pour reports nothing.
		drink.OnLiquid(0);
		Assert.Empty(reports);

		// Taking the bottle in hand from the item bar is what lets the glasses fill.
		items.OnItemSelect(1);
		// Glass 0 goes from level 0 to 1, and glass 1 wraps from 2 to 0, as there are three
		// targets. Each mask moves to its target's height.
		drink.OnLiquid(0);
		drink.OnLiquid(1);
		Assert.Equal(new[] { "1,2", "1,0" }, reports);
		Assert.Equal(1f, masks[0].localPosition.y);
		Assert.Equal(0f, masks[1].localPosition.y);

		// Slot 0 holds the memo, taken first, so the bottle leaves the hand and pouring stops.
		items.OnItemSelect(0);
		drink.OnLiquid(0);
		Assert.Equal(2, reports.Count);

		items.OnItemSelect(1);
		// Once solved, the drink ignores pours even with the bottle in hand.
		drink.IsAnswer = true;
		drink.OnLiquid(0);
		Assert.Equal(2, reports.Count);
	}
}
