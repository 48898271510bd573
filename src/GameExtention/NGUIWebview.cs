/*
 * Places a WebViewObject over the screen area of an NGUI sprite and controls whether it is shown.
 * Awake finds the sprite, its 2D collider, the NGUI camera and a UniWebView on the same object.
 * Init runs from Start when autoshow is ON, or when a caller invokes it. It turns the collider
 * bounds into screen margins, then builds the request URL and creates and loads the web view. Show
 * and Hide take effect only after that load has started, and they also toggle the bgcoll object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameExtention
{
	/// <summary>
	/// NGUIをWebViewへ描写する
	/// WebViewObjectを使用
	/// </summary>
	public class NGUIWebview : MonoBehaviour
	{
		public enum ServerMode
		{
			OFF,
			ON
		}
		public enum AutoShow
		{
			OFF,
			ON
		}

		[SerializeField] private ServerMode servermode;
		[SerializeField] private string accessurl;
		[SerializeField] private AutoShow autoshow;
		[SerializeField] private string reloadurl;

		[SerializeField] private UIBasicSprite ngui_sprite;
		[SerializeField] private GameObject bgcoll;

		private Collider2D spritecoll2d;
		private Camera ui_camera;
		private UniWebView uniwebview;
		private WebViewObject webviewobj;

		private AdSettings.WebView.AdWebViewSettings.Margin margin;

		/// <summary>
		/// Set true only when WebViewCreate passes a non-empty URL to LoadURLWithData without an
		/// exception. Until then the ViewStat setter does nothing but log a warning.
		/// </summary>
		private bool isinit;

		public ServerMode IsServerMode 
		{
			get { return servermode; }
			set { servermode = value; }
		}

		private bool view_stat; 
		public bool ViewStat
		{
			get { return view_stat; }
			set
			{
				//もし初期化されていないなら処理終了
				if (!isinit)
				{
					DebugEx.AdLogWarning("NGUIWebview--->Init Err!!");
					return;
				}

				view_stat = value;
				//コライダー有効化
				IsColl2D = view_stat;

				//webviewが無いときに、処理しないように
				if (webviewobj != null)
				{
					//true...表示 False....非表示
					webviewobj.SetVisibility(view_stat);
				}
			}
		}

		//NGUIスプライトのコライダーの使用
		public bool IsColl2D
		{
			get { return bgcoll.activeSelf; }
			set { bgcoll.SetActive(value); }
		}

		private void Awake() 
		{
			// For a time shown as 12:34:56 the colons are removed, giving 123456 as the name
			// suffix.
			var timer = System.DateTime.Now.ToLongTimeString().Replace(":",string.Empty);

			gameObject.name = PublicMethod.StringBuild(new object[] { "NGUIWebview_", timer });

			if(ngui_sprite == null)
			{
				//スプライトが無いときに、ダイアログ上のスプライトを取る
				ngui_sprite = gameObject.GetComponentInChildren<UIBasicSprite>();
			}
			ui_camera = UICamera.mainCamera;

			// May be null. In that case SetMargin adds a BoxCollider2D that NGUI sizes to the
			// sprite.
			spritecoll2d = ngui_sprite.GetComponent<Collider2D>();
			// Used only by the UniWebViewReload methods. The page placed by Init lives in the
			// separately added WebViewObject.
			uniwebview = gameObject.GetComponent<UniWebView>();
		}

		private void Start() 
		{
			//自動初期化機能
			if(autoshow == AutoShow.ON) Init();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Init()
		{
			SetMargin();
			WebViewCreate();
		}

		private void SetMargin()
		{
			if(spritecoll2d == null)
			{
	 			spritecoll2d = ngui_sprite.gameObject.AddComponent<BoxCollider2D>();

				ngui_sprite.autoResizeBoxCollider = true;
				ngui_sprite.ResizeCollider();
			}

			//Unityのワールド座標を取る
			Vector3 bglower = ui_camera.WorldToScreenPoint(spritecoll2d.bounds.min);
			Vector3 bgupper = ui_camera.WorldToScreenPoint(spritecoll2d.bounds.max);

			// Each margin is a pixel distance from a screen edge. With bounds from x 100 to 980 on
			// a 1080-wide screen, ml is 100 and mr is 1080 minus 980, also 100.
			int ml = (int)bglower.x;
			int mt = (int)bglower.y;
			int mr = Screen.width - (int)bgupper.x;
			int mb = Screen.height - (int)bgupper.y;

			margin = new AdSettings.WebView.AdWebViewSettings.Margin(ml,mb,mr,mt);

			// The sprite collider serves only for measuring and is switched off afterwards. The
			// collision that follows visibility goes through bgcoll via IsColl2D.
			spritecoll2d.enabled = false;
		}

		private string DataCreate()
		{
			//URLないとき初期化処理終了
			if(string.IsNullOrEmpty(accessurl))
				return string.Empty;

			//広告IDが無いとサーバーが反応しない
			string aid = string.Empty;
			aid = "YOUR_APP_ID";

			//アクセス時に必要なデータの取得
			string data = PublicMethod.StringBuild(new object[] { "?os=", "android", "&aid=", aid });

			// An entry is appended only when both its key and its value are non-empty. Other
			// entries are skipped silently.
			getdatas.ForEach(getdata =>
			{
				if(!string.IsNullOrEmpty(getdata.data.Key) && !string.IsNullOrEmpty(getdata.data.Value))
					data = PublicMethod.StringBuild(new object[] { data, getdata.data.ToString() });
			});

			return data;
		}

		//サーバーモードを見て、ベースURLを使用するか決める
		private string GetAccessURL()
		{
			string url = string.Empty;
			if(servermode == ServerMode.ON)
			{
				// In ON mode ServerExamination.BaseURL comes first, so accessurl is added after
				// it.
				url = PublicMethod.StringBuild(new object[] { ServerExamination.BaseURL, accessurl, DataCreate() });
			}
			else
			{
				url = PublicMethod.StringBuild(new object[] { accessurl, DataCreate() });
			}

			Debug.Log("NGUItoWebview----->URL：" + url);

			return url;
		}

		//webviewのセットアップ
		private void WebViewCreate()
		{
			var url = GetAccessURL();

			// The view is created only once. Calling Init again recomputes the margin but leaves
			// the existing view, its margins and isinit unchanged.
			if(webviewobj == null)
			{
				webviewobj = gameObject.AddComponent<WebViewObject>();
				// Messages sent from the page's JavaScript are only logged.
				webviewobj.Init(msg => 
				{
					Debug.Log(string.Format("CallFromJS[{0}]", msg));
				});

				// Margins are set before the page loads, which fits the view to the sprite's
				// rectangle.
				webviewobj.SetMargins(margin.Left, margin.Top, margin.Right, margin.Bottom);

				try
				{
					//webview表示
					if(!string.IsNullOrEmpty(url))
					{
						webviewobj.LoadURLWithData(url);
						isinit = true;
					}
					else
					{
						isinit = false;
					}
				}
				catch (Exception)
				{
					// A load exception is swallowed here. Callers can notice it only through
					// isinit, which makes later Show and Hide calls log a warning and do nothing.
					isinit = false;
				}
			}
		}

		//============================================================
		//　URLリストハンドル
		//============================================================

		[Serializable]
		public class GetDataObj
		{
			public ActTransmission.GetData data;

			public bool isdelete;
			public bool isfoldout;

			public GetDataObj(ActTransmission.GetData newdata)
			{
				data = newdata;

				isdelete = false;
			}
		}
		public List<GetDataObj> getdatas = new List<GetDataObj>();
		public List<EventDelegate> errdelegate = new List<EventDelegate>();

		public void Show()
		{
			DebugEx.AdLog("NGUItoWebview--->Show");
			ViewStat = true;
		}
		public void Hide()
		{
			DebugEx.AdLog("NGUItoWebview--->Hide");
			ViewStat = false;
		}
		public void UniWebViewReload(string url)
		{
			// Changes the UniWebView's URL, then clears its cache and reloads. The WebViewObject
			// is not touched.
			uniwebview.url = url;
			UniWebViewReload();
		}
		public void UniWebViewReload()
		{
			uniwebview.CleanCache();
			uniwebview.Reload();
		}
	}
}
