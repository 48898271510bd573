using System.Collections.Generic;
using UnityEngine;

namespace SpriteModule
{
	/// <summary>
	/// 色の錠
	/// Each piece steps through the colours; the check gets the colour index of every piece, in
	/// order.
	/// </summary>
	public class ColorLock : MonoBehaviour
	{
		[SerializeField]
		private List<Color> colors;

		[SerializeField]
		private List<SpriteRenderer> pieces;

		// 現在の入力キー
		private List<int> pushkeys = new List<int>();

		public event StageExtension.PushedKeyCheck OnCheck;

		/// <summary>
		/// OnPieceメソッドを呼べる/呼べないフラグ
		/// </summary>
		public bool IsAnswer { get; set; }

		/// <summary>
		/// Every piece starts on the first colour.
		/// </summary>
		private void Awake()
		{
			for (int i = 0; i < pieces.Count; i++)
			{
				pushkeys.Add(0);
				pieces[i].color = colors[0];
			}
		}

		public void OnPiece(int index)
		{
			if (IsAnswer) return;

			AudioController.Play("lock_btn");
			pushkeys[index] = pushkeys[index] >= colors.Count - 1 ? 0 : pushkeys[index] + 1;
			pieces[index].color = colors[pushkeys[index]];

			if (OnCheck != null)
			{
				OnCheck(pushkeys);
			}
		}
	}
}
