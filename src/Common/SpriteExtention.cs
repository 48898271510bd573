/*
 * Alpha and tint helpers for sprites and labels.
 */
using UnityEngine;

public static class SpriteExtention
{
	/// <summary>
	/// アルファだけ変える
	/// </summary>
	public static void SetColor(this SpriteRenderer self, float alpha)
	{
		// Color is a struct, so it is copied, changed and written back.
		Color color = self.color;
		color.a = alpha;
		self.color = color;
	}

	/// <summary>
	/// アルファだけ変える
	/// </summary>
	public static void SetColor(this UILabel self, float alpha)
	{
		Color color = self.color;
		color.a = alpha;
		self.color = color;
	}

	/// <summary>
	/// iscolorなら表示したまま、valueで通常色かグレーに。そうでなければvalueで表示・非表示
	/// </summary>
	public static void SetActive(this UIBasicSprite self, bool iscolor, bool value)
	{
		if (iscolor)
		{
			self.enabled = true;
			Color color = value ? Color.white : Color.gray;
			// Keeps the current alpha, so a fade in progress is not undone by the tint.
			color.a = self.color.a;
			self.color = color;
		}
		else
		{
			self.enabled = value;
		}
	}
}
