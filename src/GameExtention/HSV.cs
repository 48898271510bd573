using UnityEngine;
using System;

namespace GameExtention
{
	/// <summary>
	///       HSV
	/// hueは色相,彩度は鮮明度,カラー値は濃さ  
	/// </summary>
	[System.Serializable]
	public struct HSV
	{

		[SerializeField]
		[Range (0.0f, 1.0f)]
		float hue;


		[SerializeField]
		[Range (0.0f, 1.0f)]
		float saturation;


		[SerializeField]
		[Range (0.0f, 1.0f)]
		float value;

		/// <summary>
		/// カラーからの色相,彩度,カラー値の構築
		/// </summary>
		/// <param name="color">Color.</param>
		public HSV (Color color)
		{
			// Every field must be assigned before the ToColor setter can be used on this struct,
			// so all three are zeroed first.
			hue = saturation = value = 0.0f;
			ToColor = color;
		}

		/// <summary>
		/// 色相,彩度,カラー値の構築
		/// </summary>
		/// <param name="h">色相値.</param>
		/// <param name="s">鮮明度.</param>
		/// <param name="v">カラー値.</param>
		public HSV (float h, float s, float v)
		{
			hue = h;
			saturation = s;
			value = v;
		}

		/// <summary>
		/// 色相セット
		/// </summary>
		/// <value>The hue.</value>
		public float Hue {
			set{ hue = value; }
			get{ return hue; }
		}

		/// <summary>
		/// 彩度セット
		/// </summary>
		/// <value>The saturation.</value>
		public float Saturation {
			set{ saturation = value; }
			get{ return saturation; }
		}

		/// <summary>
		///  C値のセット
		/// </summary>
		/// <value>The value.</value>
		public float Value {
			set{ this.value = value; }
			get{ return value; }
		}

		/// <summary>
		/// 色の変換後の取得 
		/// </summary>
		/// <value>To color.</value>
		public Color ToColor {
			set {
				float min = Mathf.Min (value.r, value.g, value.b);
				float max = Mathf.Max (value.r, value.g, value.b);
		
				// A gray input (min equal to max) has no defined hue, so hue is fixed at 0 and the
				// branches below never divide by zero.
				if (min == max) {
					hue = 0.0f;
				} else if (min == value.b) {
					hue = 60.0f * (value.g - value.r) / (max - min) + 60.0f;
				} else if (min == value.r) {
					hue = 60.0f * (value.b - value.g) / (max - min) + 180.0f;
				} else if (min == value.g) {
					hue = 60.0f * (value.r - value.b) / (max - min) + 300.0f;
				}
		
				// Hue is computed in degrees (0 to 360) by the branches above and scaled here to 0
				// to 1, the range the getter expects. For example, yellow (1, 1, 0) gives 60
				// degrees, which becomes about 0.167.
				hue /= 360.0f;
				this.value = max;
				saturation = max > 0.0f ? (max - min) / max : 0.0f;
		
		
			}
			get {
				float a = saturation * value;
				// Hue is wrapped into 0 to 1 and then scaled to a sector in 0 to 6, so hue 1.25
				// behaves the same as 0.25.
				float b = Mod (hue, 1.0f) * 6.0f;
				float x = a * (1.0f - Mathf.Abs (Mod (b, 2.0f) - 1.0f));
				// Value minus chroma is the lowest channel. Each sector then adds the full
				// chroma to the top channel and x to the middle channel.
				Vector3 rgb = (value - a) * Vector3.one;
		
				if (0.0f <= b && b < 1.0f) {
					rgb += new Vector3 (a, x, 0.0f);
				} else if (1.0f <= b && b < 2.0f) {
					rgb += new Vector3 (x, a, 0.0f);
				} else if (2.0f <= b && b < 3.0f) {
					rgb += new Vector3 (0.0f, a, x);
				} else if (3.0f <= b && b < 4.0f) {
					rgb += new Vector3 (0.0f, x, a);
				} else if (4.0f <= b && b < 5.0f) {
					rgb += new Vector3 (x, 0.0f, a);
				} else if (5.0f <= b && b < 6.0f) {
					rgb += new Vector3 (a, 0.0f, x);
				}
		
				return new Color (rgb.x, rgb.y, rgb.z);
			}
		}

		/// <summary>
		/// 色相を求めるときの浮動小数点の剰余演算子
		/// </summary>
		/// <returns>The mod.</returns>
		/// <param name="a">演算子左のオペランド.</param>
		/// <param name="b">演算子右のオペランド.</param>
		float Mod (float a, float b)
		{
			// Uses floor instead of C#'s % so that negative inputs still wrap into 0 to b. For
			// example, Mod(-0.25, 1) = 0.75.
			return a - Mathf.Floor (a / b) * b;
		}
}

}
