/*
 * Reads and writes the sprite of this object's SpriteRenderer, which is fetched again on every get
 * and set.
 */
using UnityEngine;

namespace StageExtension
{
	/// <summary>
	/// 絵の変わるボタン。同じGameObjectのSpriteRendererの絵を読み書きする
	/// </summary>
	public class ButtonSprite : MonoBehaviour
	{
		public Sprite GetSprite
		{
			get { return GetComponent<SpriteRenderer>().sprite; }
			set { GetComponent<SpriteRenderer>().sprite = value; }
		}
	}
}
