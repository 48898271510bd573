// Stand-in for NGUI's UIBasicSprite: a widget with a fill amount (no renderer).
public class UIBasicSprite : UIWidget
{
	public float fillAmount { get; set; } = 1f;
}
