/*
 * Each press cycles one button's color through the colors list and sends the joined key indexes as
 * a string to OnCheck listeners. pushkeys is serialized, so it needs one entry per button, and
 * each entry indexes colors.
 */
using System.Collections.Generic;
using EscapeSystem;
using UnityEngine;

public class SpriteColorLock : MonoBehaviour {
    [SerializeField]
    private List<Color> colors;

    [SerializeField]
    private List<BgObjEvent> buttons;

    [SerializeField]
    private List<int> pushkeys;

    public event StageExtension.PushedKeyCheckToString OnCheck;

    /// <summary>
    /// OnPieceメソッドを呼べる/呼べないフラグ
    /// </summary>
    public bool IsAnswer { get; set; }

    public void OnPiece(int index) {
        if (IsAnswer) return;

        AudioController.Play("lock_btn");

        // Wraps the index to 0 at the end of colors: with three colors, 2 becomes 0 and 1 becomes
        // 2.
        pushkeys[index] = pushkeys[index] >= colors.Count - 1 ? 0 : pushkeys[index] + 1;
        buttons[index].GetSpriteRenderer.color = colors[pushkeys[index]];

        // The string is sent only when a listener is attached.
        if (OnCheck != null) {
            // OnCheckにKeyinfoJoint()の返り値を送る
            OnCheck(KeyinfoJoint());
        }
    }

    /// <summary>
    /// pushkeysを文字列に連結し返す
    /// </summary>
    private string KeyinfoJoint() {
        var result = string.Empty;
        for (var i = 0; i < pushkeys.Count; i++) {
            result = PublicMethod.StringBuild(new object[] { result, pushkeys[i] });
        }

        return result;
    }
}
