/*
 * Tests for the Color-to-HSV extensions and back, using pure blue, pure green, grey and dark red,
 * and for SetHue changing a colour in place.
 */
using GameExtention;
using UnityEngine;
using Xunit;

public class ColorTests
{
	[Fact]
	public void PureDarkAndGreyColoursConvertToHsvAndBackAndSetHue()
	{
		HSV blue = new Color(0f, 0f, 1f).ToHSV();
		// Hue is on a 0..1 scale, so blue's 240 degrees gives 240/360 = 2/3, compared to four
		// decimal places.
		Assert.Equal(2f / 3f, blue.Hue, 4);
		Assert.Equal(1f, new Color(0f, 0f, 1f).ToSaturation(), 4);
		Assert.Equal(1f, new Color(0f, 0f, 1f).ToValue(), 4);
		Assert.Equal(new Color(0f, 0f, 1f), blue.ToColor);
		Assert.Equal(new Color(0f, 1f, 0f), new HSV(new Color(0f, 1f, 0f)).ToColor);

		var grey = new Color(0.5f, 0.5f, 0.5f);
		// Grey has equal components and no chroma, so hue and saturation are 0 and value is the
		// largest component, 0.5.
		Assert.Equal(0f, grey.ToHue());
		Assert.Equal(0f, grey.ToSaturation());
		Assert.Equal(0.5f, grey.ToValue());
		Assert.Equal(grey, grey.ToHSV().ToColor);

		var dark = new Color(0.5f, 0f, 0f);
		// Saturation is chroma over the maximum: (0.5 - 0) / 0.5 = 1.
		Assert.Equal(1f, new HSV(dark).Saturation);
		Assert.Equal(dark, new HSV(0f, 1f, 0.5f).ToColor);
		// SetHue changes the local colour itself and keeps S=1 and V=0.5. A hue of 1/3 (120
		// degrees) gives (0, 0.5, 0).
		dark.SetHue(1f / 3f);
		Assert.Equal(new Color(0f, 0.5f, 0f), dark);
	}
}
