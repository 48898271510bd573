using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 3Dテキストのダイヤル錠
/// Each TextMesh is a dial stepping through the characters; the entered string is every dial's
/// character in order.
/// </summary>
public class Text3DLock : MonoBehaviour
{
	/// <summary>
	/// The characters a dial steps through, e.g. "0123456789" or "ABCDEFGHIJKLMNOPQRSTUVWXYZ".
	/// </summary>
	[SerializeField]
	private string characters;

	[SerializeField]
	private List<TextMesh> texts;

	// 現在の入力キー
	private List<int> pushkeys = new List<int>();

	public event StageExtension.PushedKeyCheckToString OnCheck;

	/// <summary>
	/// OnButtonKeyメソッドを呼べる/呼べないフラグ
	/// </summary>
	public bool IsAnswer { get; set; }

	/// <summary>
	/// Each dial starts on the character it shows, or on the first one.
	/// </summary>
	private void Awake()
	{
		for (int i = 0; i < texts.Count; i++)
		{
			pushkeys.Add(Mathf.Max(0, characters.IndexOf(texts[i].text, System.StringComparison.Ordinal)));
		}
	}

	public void OnButtonKey(int index)
	{
		if (IsAnswer) return;

		AudioController.Play("lock_btn");
		pushkeys[index] = pushkeys[index] >= characters.Length - 1 ? 0 : pushkeys[index] + 1;
		texts[index].text = characters[pushkeys[index]].ToString();

		if (OnCheck != null)
		{
			OnCheck(GetValue());
		}
	}

	private string GetValue()
	{
		string result = string.Empty;
		for (int i = 0; i < pushkeys.Count; i++)
		{
			result = PublicMethod.StringBuild(result, characters[pushkeys[i]]);
		}
		return result;
	}
}
