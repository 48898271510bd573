using UnityEngine;

namespace GameExtention
{
	/// <summary>
	/// ColorをHSVに拡張
	/// </summary>
	public static class ColorExtention
	{
		/// <summary>
		/// 色の構成要素をhue（色相）,saturation（彩度）,value（カラー値）に変換
		/// </summary>
		/// <returns>The HS.</returns>
		/// <param name="self">自身.</param>
		public static HSV ToHSV (this Color self)
		{
			float hue = 0.0f;
			float saturation = 0.0f;
			float value = 0.0f;
	
			// This repeats the HSV.ToColor setter. A change to either conversion must be made in
			// both places, or the results will no longer match.
			float min = Mathf.Min (self.r, self.g, self.b);//最小値
			float max = Mathf.Max (self.r, self.g, self.b);//最大値
	
			// Gray input gets hue 0, because its hue is undefined and this branch also avoids
			// dividing by zero.
			if (min == max) {
				hue = 0.0f;
			} else if (min == self.b) {
				hue = 60.0f * (self.g - self.r) / (max - min) + 60.0f;
			} else if (min == self.r) {
				hue = 60.0f * (self.b - self.g) / (max - min) + 180.0f;
			} else if (min == self.g) {
				hue = 60.0f * (self.r - self.b) / (max - min) + 300.0f;
			}
	
			hue /= 360.0f;
			value = max;
			saturation = max > 0.0f ? (max - min) / max : 0.0f;
	
			return new HSV (hue, saturation, value);

		}


		/// <summary>
		/// HSVの色相(Hue)を取得
		/// </summary>
		/// <returns>The hue.</returns>
		/// <param name="self">自身.</param>
		public static float ToHue (this Color self)
		{

			// Each of these helpers runs a full conversion. When more than one component is
			// needed, call ToHSV once and read all the values from it.
			return self.ToHSV ().Hue; 
		}

		/// <summary>
		/// HSVの彩度（Saturation)を取得
		/// </summary>
		/// <returns>The saturation.</returns>
		/// <param name="self">自身.</param>
		public static float ToSaturation (this Color self)
		{
			return self.ToHSV ().Saturation; 
		}

		/// <summary>
		/// HSVのカラー値(Value)を取得 
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="self">自身.</param>
		public static float ToValue (this Color self)
		{
			return self.ToHSV ().Value; 
		}

		/// <summary>
		/// HSVの色相をセット
		/// </summary>
		/// <param name="self">Self.</param>
		/// <param name="hue">Hue.</param>
		public static void SetHue (this ref Color self, float hue)
		{
			HSV hsv = self.ToHSV ();
			hsv.Hue = hue;
			self = hsv.ToColor;
		}

		/// <summary>
		/// HSVの彩度をセット
		/// </summary>
		/// <param name="self">Self.</param>
		/// <param name="saturation">Saturation.</param>
		public static void SetSaturation (this ref Color self, float saturation)
		{   
		    HSV hsv = self.ToHSV ();
			hsv.Saturation = saturation;
			self = hsv.ToColor;
		}

		/// <summary>
		/// HSVのカラー値をセット
		/// </summary>
		/// <param name="self">Self.</param>
		/// <param name="value">Value.</param> 
		public static void SetValue (this ref Color self, float value)
		{
			HSV hsv = self.ToHSV ();
			hsv.Value = value;
			self = hsv.ToColor;
		}


	}


}
