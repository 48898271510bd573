// Stand-in for UniWebView 2.x's UniWebViewOrientation: the screen orientation passed to an insets callback.
public enum UniWebViewOrientation
{
}
