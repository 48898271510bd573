// Stand-in for NGUI's UILabel: text, spacing and overflow; with ResizeHeight the height follows the wrapped lines (no renderer).
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ResizeHeight,
	}

	[SerializeField] private string mText = "";
	[SerializeField] private int mFontSize = 16;
	[SerializeField] private Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] private float mSpacingX;
	[SerializeField] private float mSpacingY;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			FitHeight();
		}
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set
		{
			mOverflow = value;
			FitHeight();
		}
	}

	public int spacingX
	{
		get { return Mathf.RoundToInt(mSpacingX); }
		set { mSpacingX = value; }
	}

	public int spacingY
	{
		get { return Mathf.RoundToInt(mSpacingY); }
		set { mSpacingY = value; }
	}

	public float floatSpacingX
	{
		get { return mSpacingX; }
		set { mSpacingX = value; }
	}

	public float floatSpacingY
	{
		get { return mSpacingY; }
		set { mSpacingY = value; }
	}

	// Every character is taken as fontSize wide; a line wraps when the next one passes the width.
	private void FitHeight()
	{
		if (mOverflow != Overflow.ResizeHeight)
		{
			return;
		}
		float advance = mFontSize + mSpacingX;
		int perline = advance > 0f ? Mathf.Max(1, (int)((mWidth + mSpacingX) / advance)) : int.MaxValue;
		int lines = 0;
		foreach (string line in mText.Split('\n'))
		{
			lines += Mathf.Max(1, (line.Length + perline - 1) / perline);
		}
		SetHeight(Mathf.RoundToInt(lines * mFontSize + (lines - 1) * mSpacingY));
	}
}
