// Stand-in for NGUI's UI2DSprite: a basic sprite widget showing a Unity sprite (no renderer).
public class UI2DSprite : UIBasicSprite
{
}
