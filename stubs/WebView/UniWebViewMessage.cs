// Stand-in for UniWebView 2.x's UniWebViewMessage: the raw "uniwebview://" address a page sent.
public struct UniWebViewMessage
{
	public UniWebViewMessage(string rawMessage)
	{
		this.rawMessage = rawMessage;
	}

	public string rawMessage { get; private set; }
}
