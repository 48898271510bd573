/*
 * Fits a UniWebView over a RectTransform inside a uGUI Canvas. Init adds and configures the
 * UniWebView once, subscribes to its events and computes edge insets from the rectangle's screen
 * position. Load, Reload, Show and Hide then forward to that view. Load results and page messages
 * are raised again through OnLoadCompleted and OnReceivedMessaged.
 */
using UnityEngine;

public class UGUIWebView : MonoBehaviour
{
    public enum URLType
    {
        WEB,
        LOCAL,
    }

    [SerializeField] private bool autoshow;
    [SerializeField] private string url;

    [SerializeField] private RectTransform recttrans;
    [SerializeField] private Canvas canvas;

    private UniWebView webview;
    private UniWebViewEdgeInsets insets;

    public bool IsShow { get; private set; }
    public bool IsComplete { get; private set; }

    public string URL { get { return url; } set { url = value; } }

    public delegate void LoadCompleted(bool issuccess,string errmsg);
    public event LoadCompleted OnLoadCompleted;

    public delegate void ReceivedMessage(UniWebViewMessage message);
    public event ReceivedMessage OnReceivedMessaged;


    void Awake() 
    {
        // Canvas layout is updated first, so an automatic Init measures the rectangle at its
        // current position and size.
        Canvas.ForceUpdateCanvases();

        if(autoshow)Init();
    }

    void OnDestroy()
    {
        if (gameObject == null)
        {
            return;
        }

        if (webview != null)
        {
            webview.Hide();
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Later calls skip setup and only refresh the insets, for example after the rectangle has
        // moved.
        if(webview == null)
        {
            webview = gameObject.AddComponent<UniWebView>();
            webview.OnReceivedMessage += OnReceivedMessage;
            webview.OnLoadComplete += OnLoadComplete;
            webview.OnWebViewShouldClose += OnWebViewShouldClose;
            webview.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            // With loadOnStart the page loads on its own. It becomes visible on completion only
            // when autoshow is set; otherwise Show is needed.
            webview.loadOnStart = true;
            webview.autoShowWhenLoadComplete = autoshow;
            webview.bouncesEnable = true;
            webview.url = url;
        }

        SetUniWebViewMargin();
    }

    public void SetUniWebViewMargin()
    {
        // The rectangle's position is taken as its centre in screen pixels, and sizeDelta times
        // the canvas scale factor gives its pixel size.
        Vector2 localpoint = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, recttrans.position);

        float half_width = recttrans.sizeDelta.x * canvas.scaleFactor / 2;
        float half_height= recttrans.sizeDelta.y * canvas.scaleFactor / 2;

        // For a 400-unit-wide rect at scale 2, centred at x 540 on a 1080-pixel screen, half_width
        // is 400. So l is 140, and r is 1080 minus 940, also 140.
        int l = (int)(localpoint.x - half_width);
        int t = (int)(localpoint.y - half_height);
        int r = Screen.width - (int)(localpoint.x + half_width);
        int b = Screen.height - (int)(localpoint.y + half_height);

        // Before Init there is no view, so the computed values are discarded.
        if (webview != null)
        {
            insets = new UniWebViewEdgeInsets(b, l, t, r);
            webview.insets = insets;
        }
    }

    public void Load()
    {
        if(webview == null)
        {
            return;
        }

        webview.Load();
    }

    public void Reload()
    {
        // Reloads the serialized url, which replaces any URL set on the view through
        // Reload(string).
        Reload(url);
    }

    public void Reload(string reloadurl)
    {
        if(webview == null)
        {
            return;
        }

        // Only the view's URL changes here. The url field, and with it URL and Reload(), keep the
        // old address.
        webview.url = reloadurl;
        webview.CleanCache();
        webview.Reload();
    }

    public void Show()
    {
        IsShow = true;

        webview.Show();
    }

    public void Hide()
    {
        IsShow = false;

        webview.Hide();
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        // Reflects only the most recent load, so a failed reload clears it.
        IsComplete = success;

        if (OnLoadCompleted != null)
        {
            OnLoadCompleted(success,errorMessage);
        }
    }

    bool OnWebViewShouldClose(UniWebView webView)
    {
        // Allows only the view this component created to close.
        if (webView == webview)
        {
            return true;
        }
        return false;
    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        if (OnReceivedMessaged != null)
        {
            OnReceivedMessaged(message);
        }

        Debug.Log(message.rawMessage);
    }

    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.Log("js result: " + result);
    }

    UniWebViewEdgeInsets OnInsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        return insets;
    }
}
