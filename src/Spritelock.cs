/*
 * Each press cycles one button's sprite and sends the current index list to OnCheck listeners.
 * Awake fills pushkeys with one zero per button, so OnButtonKey relies on it having run first.
 */
using System.Collections.Generic;
using Malee;
using UnityEngine;

public class SpriteLock : MonoBehaviour {
    [SerializeField]
    [Reorderable]
    private StageExtension.SpriteList sprites;

    [SerializeField]
    [Reorderable]
    private StageExtension.ButtonSpriteList buttons;

    // 現在の入力キー
    private List<int> pushkeys = new List<int>();

    public event StageExtension.PushedKeyCheck OnCheck;

    /// <summary>
    /// OnButtonKeyメソッドを呼べる/呼べないフラグ
    /// </summary>
    public bool IsAnswer { get; set; }

    /// <summary>
    /// ボタン文字数分,初期は0をリスト型に入れる
    /// </summary>
    private void Awake() {
        for (var i = 0; i < buttons.Count; i++) {
            pushkeys.Add(0);
        }
    }

    public void OnButtonKey(int index) {
        if (IsAnswer) return;

        AudioController.Play("lock_btn");
        // Wraps at the end of sprites: with four sprites, 3 becomes 0.
        pushkeys[index] = pushkeys[index] >= sprites.Count - 1 ? 0 : pushkeys[index] + 1;
        buttons[index].GetSprite = sprites[pushkeys[index]];

        if (OnCheck != null) {
            // Passes the live list itself, so listeners see later changes.
            OnCheck(pushkeys);
        }
    }
}
