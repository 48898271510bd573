/*
 * Picks one ad network for each of three slots (top banner, bottom banner, rectangle) from mode
 * strings read through Act.ActData. It builds that network's ad objects as children of this
 * singleton and routes show and hide calls to them by tag. Awake runs _Init once: it caches each
 * network's settings from the serialized AdSetting, resolves the slot types, then creates the ads
 * unless isadcreate is false. With ads disabled it forces every slot to Nend. Each network keeps
 * dictionaries keyed by call tag or name, while Fluct views are created lazily on first show.
 * Network callbacks are funneled into OnBannerEvent as a provider string plus a BannerState.
 */
using System.Collections.Generic;
using System.Linq;
using Ad.Extension;
using AdSettings.Nend;
using Ad.Imobile;
using NendUnityPlugin.Common;
using NendUnityPlugin.AD;
using AdSettings.WebView;
using AdSettings.Zucks;
using AdSettings.Imobile;
using Ad.WebView;
using Ad.Zucks;
using AdSettings.Admob;
using Ad.Admob;
using AdSettings.Fluct;
using UnityEngine;
using GoogleMobileAds.Api;
using Ad.AutoShow;

/// <summary>
/// Serialized fields are set in the Unity inspector; all other state is rebuilt in Awake. Every ad
/// GameObject created here is parented to this object's transform, so it lives under the manager in
/// the hierarchy and is destroyed along with it.
/// </summary>
public class AdManager : Singleton<AdManager>
{
    /// <summary>
    /// 広告設定情報
    /// </summary>
    [SerializeField] AdSetting setting;
    /// <summary>
    /// 広告設定情報
    /// </summary>
    public AdSetting GetAdSettings { get { return setting; } }

    /// <summary>
    /// 広告カメラ
    /// </summary>
    public Camera AdCamera { get { return adcamera; } }
    /// <summary>
    /// 広告カメラ
    /// </summary>
    [SerializeField] Camera adcamera;

    /// <summary>
    /// 広告の有無
    /// </summary>
    public static bool IsAd { get; private set; }
    /// <summary>
    /// 上段バナータイプ
    /// </summary>
    public AdBannerType TopBannerType { get; private set; }
    /// <summary>
    /// 下段バナータイプ
    /// </summary>
    public AdBannerType BottomBannerType { get; private set; }
    /// <summary>
    /// レクタングルタイプ
    /// </summary>
    public AdRectangleType RectangleType { get; private set; }
    /// <summary>
    /// 日本の時はtrue、それ以外はfalse
    /// </summary>
    public static bool IsJapan { get; private set; }

    /// <summary>
    /// 自動広告情報
    /// </summary>
    [SerializeField, HideInInspector]
    AdAutoShowSetting autosetting;

    /// <summary>
    /// バナーイベントデリゲート
    /// </summary>
    /// <value>On banner event.</value>
    public BannerEvent OnBannerEvent;

    #region FULPOINT

    /// <summary>
    /// Hidden inspector flag, true by default. When it is false and ads are enabled, _Init resolves
    /// the slot types but skips AdInit, so nothing exists until BannerTypeCreate is called from
    /// outside. NendAdInit sets it back to true.
    /// </summary>
    [SerializeField, HideInInspector]
    bool isadcreate = true;

    /// <summary>
    /// Guards Awake so _Init runs only once per instance; _Init sets it before doing anything else.
    /// </summary>
    bool isinit = false;
    #region NEND

    /// <summary>
    /// NEND広告情報
    /// </summary>
    AdNendSettings nenddata;

    /// <summary>
    /// 案件ごとの情報
    /// </summary>
    CacheIntCode top = null, bottom = null, bottomup = null;

    /// <summary>
    /// NENDバナー配列
    /// </summary>
    Dictionary<string, NendAdBanner> ntbanners = new Dictionary<string, NendAdBanner>();
    /// <summary>
    /// Bottom-slot Nend banners, keyed by call tag like ntbanners. The first banner for a tag is
    /// kept. A later duplicate is still created and parented, but it is not tracked.
    /// </summary>
    Dictionary<string, NendAdBanner> nbbanners = new Dictionary<string, NendAdBanner>();

    /// <summary>
    /// NENDレクタングル配列
    /// </summary>
    Dictionary<string, NendAdBanner> nend_rectangles = new Dictionary<string, NendAdBanner>();

    #endregion

    #region WEBVIEW

    /// <summary>
    /// RUNTIME情報
    /// </summary>
    AdWebViewSettings webviewdata;

    /// <summary>
    /// WEBバナー配列
    /// </summary>
    Dictionary<string, AdWebViewBanner> wtbanners = new Dictionary<string, AdWebViewBanner>();
    /// <summary>
    /// Bottom-slot web view banners, keyed by BannerInfo.name rather than a call tag; filled by
    /// WebViewBannerInit and by WebviewCreate.
    /// </summary>
    Dictionary<string, AdWebViewBanner> wbbanners = new Dictionary<string, AdWebViewBanner>();

    /// <summary>
    /// WEBレクタングル
    /// </summary>
    Dictionary<string, AdWebViewBanner> webview_rectangles = new Dictionary<string, AdWebViewBanner>();

    /// <summary>
    /// WEBアイコン配列
    /// </summary>
    Dictionary<string, AdWebViewIcon> webview_icons = new Dictionary<string, AdWebViewIcon>();

    #endregion

    #region ZUCKSHOT

    /// <summary>
    /// Zucks settings copied from AdSetting in ASPSettingLoad; read by both the Zucks banner
    /// initializer and the Zucks rectangle initializer.
    /// </summary>
    AdZucksSettings zucksdata;

    /// <summary>
    /// Zucks top banners, keyed by BannerInfo.name; the first banner for a name is the one show and
    /// hide reach.
    /// </summary>
    Dictionary<string, ZucksAdRelativeBanner> ztbanners = new Dictionary<string, ZucksAdRelativeBanner>();
    Dictionary<string, ZucksAdRelativeBanner> zbbanners = new Dictionary<string, ZucksAdRelativeBanner>();

    /// <summary>
    /// Zucks rectangles keyed by name, filled only by ZucksRectangleInit.
    /// </summary>
    Dictionary<string, ZucksAdRelativeBanner> zucks_rectangles = new Dictionary<string, ZucksAdRelativeBanner>();

    #endregion

    #region IMOBILE

    /// <summary>
    /// InitConfig設定
    /// </summary>
    AdImobileSettings imobiledata;

    /// <summary>
    /// アイモバイルバナー
    /// </summary>
    Dictionary<string, ImobileAdBanner> itbanners = new Dictionary<string, ImobileAdBanner>();
    /// <summary>
    /// Bottom-slot Imobile banners keyed by the AdInlineInfo call tag.
    /// </summary>
    Dictionary<string, ImobileAdBanner> ibbanners = new Dictionary<string, ImobileAdBanner>();

    /// <summary>
    /// アイモバイルレクタングル
    /// </summary>
    Dictionary<string,ImobileAdBanner> imobile_rectangles = new Dictionary<string,ImobileAdBanner>();

    #endregion

    #region ADMOB

    /// <summary>
    /// Admob設定
    /// </summary>
    AdAdmobSettings admobdata;

    /// <summary>
    /// バナー
    /// </summary>
    Dictionary<string, AdmobBanner> admob_tbanners = new Dictionary<string, AdmobBanner>();
    /// <summary>
    /// Bottom-slot Admob banners keyed by call tag. AdmobBannerShow(point, tag) looks here when
    /// point is BannerPoint.BOTTOM.
    /// </summary>
    Dictionary<string, AdmobBanner> admob_bbanners = new Dictionary<string, AdmobBanner>();

    /// <summary>
    /// レクタングル
    /// </summary>
    Dictionary<string, AdmobBanner> admob_rectans = new Dictionary<string, AdmobBanner>();

    #endregion

    #region FLUCT

    FluctFlag fluctflag;

    /// <summary>
    /// Fluct views for top, bottom and rectangle, keyed by call tag. A tag's view is loaded on its
    /// first show.
    /// </summary>
    Dictionary<string, BannerView> flucttb = new Dictionary<string, BannerView>();
    /// <summary>
    /// Bottom Fluct views. They are added only through FluctBannerLoad when a bottom show asks for
    /// a tag not yet present, and they are emptied by FluctDestroy.
    /// </summary>
    Dictionary<string, BannerView> fluctbb = new Dictionary<string, BannerView>();
    /// <summary>
    /// Rectangle Fluct views, filled lazily by FluctRectangleShow in the same way as the top and
    /// bottom dictionaries.
    /// </summary>
    Dictionary<string, BannerView> fluctrect = new Dictionary<string, BannerView>();
    #endregion

    #endregion

    /// <summary>
    /// FluctFlag
    /// </summary>
    public struct FluctFlag {

        public bool istb, isbb, isrect;
    }

    /// <summary>
    /// 初期化
    /// Awake
    /// </summary>
    void Awake() {
        // isinit stops a second pass from building another full set of ad objects under the
        // manager.
        if (!isinit) {
            // IsJapan starts from the device's system language: true only when it is Japanese.
            IsJapan = (Application.systemLanguage == SystemLanguage.Japanese);
            // An Act value of "off" under "worldisad" forces IsJapan to true whatever the language
            // is. Any other value leaves the language result in place.
            if (Act.ActData.GetString("worldisad") == "off") {
                IsJapan = true;
            }
            // _Init runs only after IsJapan is settled, because AdSettingLoad branches on it.
            _Init();
        }
    }

    /// <summary>
    /// OnDestroy
    /// </summary>
    void OnDestroy() {
        // Once the delegate is cleared, any later network callback finds OnBannerEvent null and
        // only logs.
        OnBannerEvent = null;
        // Fluct views are plain objects built with new rather than components under this
        // transform, so they are released here through their own Destroy calls.
        FluctDestroy();
    }

    #region ADSETTING_LOAD

    /// <summary>
    /// バナー情報をAct経由で取得します。
    /// AdSettingLoad
    /// </summary>
    void AdSettingLoad()
    {
        // The mode string read here is turned into a slot type by BannerTypeCheck. Unknown, empty
        // or null values end up as Nend.
        string type = string.Empty;

        if (!IsJapan)
        {
            type = Act.ActData.GetString("top_bannermode");
        }
        else
        {
            type = Act.ActData.GetString("top_bannermode");
        }

        // Example: "zucks" gives AdBannerType.Zucks, while "Zucks" with a capital letter matches
        // no case and gives Nend.
        TopBannerType = BannerTypeCheck(type);
        Log("TopBannerType---------->" + TopBannerType);

        type = string.Empty;
        if (!IsJapan)
        {
            type = Act.ActData.GetString("bottom_bannermode");
        }
        else
        {
            type = Act.ActData.GetString("bottom_bannermode");
        }
        // The bottom slot is resolved from its own key, so top and bottom can name different
        // networks.
        BottomBannerType = BannerTypeCheck(type);
        Log("BottomBannerType---------->" + BottomBannerType);

        type = string.Empty;
        if (!IsJapan)
        {
            type = Act.ActData.GetString("rectanglemode");
        }
        else
        {
            type = Act.ActData.GetString("rectanglemode");
        }

        // RectangleTypeCheck writes RectangleType itself instead of returning a value, and it logs
        // the result.
        RectangleTypeCheck(type);
    }

    /// <summary>
    /// 広告生成処理
    /// BannerTypeCreate
    /// </summary>
    public void BannerTypeCreate() {
        // Banners are created before rectangles, and both read the slot types set by
        // AdSettingLoad. A second call builds a second set of GameObjects. The dictionaries keep
        // the first object per key, so the new ones are not reachable by show or hide.
        BannerSwitch();
        RectangleSwitch();
    }

    /// <summary>
    /// ASPの設定情報をロードします。
    /// ASPSettingLoad
    /// </summary>
    void ASPSettingLoad()
    {
        // Caches each network's settings block from the serialized AdSetting. Every Init method
        // reads these fields, so this must run before any creation. Fluct settings are not cached
        // here; FluctInit reads them from setting on demand.
        nenddata = GetAdSettings.GetNendInfo;

        imobiledata = GetAdSettings.GetImobileInfo;

        webviewdata = GetAdSettings.GetWebViewInfo;

        zucksdata = GetAdSettings.GetZucksInfo;

        admobdata = GetAdSettings.GetAdmobInfo;
    }
    #endregion

    /// <summary>
    /// AdInit
    /// 広告生成処理
    /// </summary>
    void AdInit() {
        // Reached only from _Init when IsAd is true and isadcreate is set.
        BannerTypeCreate();
    }

    #region BANNERSWITCH

    /// <summary>
    /// バナーの生成を行います。
    /// BannerSwitch
    /// </summary>
    protected virtual void BannerSwitch()
    {
        // Fluct creates nothing at this point, because its views are built on the first
        // FluctBannerShow. Any type not listed falls back to Nend.
        switch (TopBannerType)
        {
            case AdBannerType.Nend:
                NendBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.WebView:
                WebViewBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.Imobile:
                ImobileBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.Zucks:
                ZucksBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.Admob:
                AdmobBannerInit(BannerPoint.TOP);
                break;
            case AdBannerType.Fluct:break;
            default:
                NendBannerInit(BannerPoint.TOP);
                break;
        }

        // The bottom slot is switched on its own type. Each Init call here passes
        // BannerPoint.BOTTOM, so it fills only that network's bottom dictionary.
        switch (BottomBannerType)
        {
            case AdBannerType.Nend:
                NendBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.WebView:
                WebViewBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.Imobile:
                ImobileBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.Zucks:
                ZucksBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.Admob:
                AdmobBannerInit(BannerPoint.BOTTOM);
                break;
            case AdBannerType.Fluct:break;
            default:
                NendBannerInit(BannerPoint.BOTTOM);
                break;
        }
    }

    /// <summary>
    /// レクタングルの生成処理
    /// RectangleSwitch
    /// </summary>
    void RectangleSwitch() {
        // A Five rectangle goes through FiveRectanInit, and showing and hiding it are handed to
        // AdInterstitial. Fluct rectangles are deferred until FluctRectangleShow. Unlisted types
        // fall back to Nend.
        switch (RectangleType) {
            case AdRectangleType.Nend:
                NendRectangleInit();
                break;
            case AdRectangleType.WebView:
                WebViewRectangleInit();
                break;
            case AdRectangleType.Imobile:
                ImobileRectangleInit();
                break;
            case AdRectangleType.Zucks:
                ZucksRectangleInit();
                break;
            case AdRectangleType.Admob:
                AdmobRectangleInit();
                break;
            case AdRectangleType.Five:
                FiveRectanInit();
                break;
            case AdRectangleType.Fluct:break;
            default:
                NendRectangleInit();
                break;
        }
    }

    #endregion

    #region TYPE_CHECK

    /// <summary>
    /// AdBannerTypeの識別を行います
    /// BannerTypeCheck
    /// </summary>
    AdBannerType BannerTypeCheck(string bannermode) {
        // Starting from Nend means any unmatched string, including empty or null, gives Nend.
        // Matching is exact and case-sensitive.
        AdBannerType type = AdBannerType.Nend;
        switch (bannermode) {
            case "nend":
                type = AdBannerType.Nend;
                break;
            case "webview":
                type = AdBannerType.WebView;
                break;
            case "imobile":
                type = AdBannerType.Imobile;
                break;
            case "zucks":
                type = AdBannerType.Zucks;
                break;
            case "admob":
                type = AdBannerType.Admob;
                break;
            case "fluct":
                type = AdBannerType.Fluct;
                break;
            default:
                type = AdBannerType.Nend;
                break;
        }
        return type;
    }

    /// <summary>
    /// AdRectangleTypeを識別します。
    /// RectangleTypeCheck
    /// </summary>
    void RectangleTypeCheck(string rectanglemode) {
        // Uses the same mapping as BannerTypeCheck plus "five"; unmatched input sets Nend.
        switch (rectanglemode) {
            case "nend":
                RectangleType = AdRectangleType.Nend;
                break;
            case "webview":
                RectangleType = AdRectangleType.WebView;
                break;
            case "imobile":
                RectangleType = AdRectangleType.Imobile;
                break;
            case "zucks":
                RectangleType = AdRectangleType.Zucks;
                break;
            case "admob":
                RectangleType = AdRectangleType.Admob;
                break;
            case "five":
                RectangleType = AdRectangleType.Five;
                break;
            case "fluct":
                RectangleType = AdRectangleType.Fluct;
                break;
            default:
                RectangleType = AdRectangleType.Nend;
                break;
        }
        AdManager.Log("RectangleType->" + RectangleType);
    }

    #endregion

    #region SHOW_AND_HIDE

    /// <summary>
    /// バナーの表示をtag名から行います
    /// BannerShow
    /// </summary>
    /// <param name="tag">タグ名</param>
    public virtual void BannerShow(string tag = ""){
        // The tag is passed unchanged to the chosen network, and an empty tag shows every banner
        // of that network. Each non-Fluct network's show method walks both its top and its bottom
        // dictionaries.
        switch (TopBannerType)
        {
            case AdBannerType.Nend:
                NendBannerShow(tag);
                break;
            case AdBannerType.WebView:
                WebViewBannerShow(tag);
                break;
            case AdBannerType.Imobile:
                ImobileBannerShow(tag);
                break;
            case AdBannerType.Zucks:
                ZucksBannerShow(tag);
                break;
            case AdBannerType.Admob:
                AdmobBannerShow(tag);
                break;
            case AdBannerType.Fluct:
                // Fluct is the only network whose show is split by BannerPoint, because its views
                // are loaded per slot on demand.
                FluctBannerShow(BannerPoint.TOP, tag);
                break;
            default:break;
        }

        // When both slots name the same non-Fluct network, that network's show method runs a
        // second time over the same two dictionaries.
        switch (BottomBannerType)
        {
            case AdBannerType.Nend:
                NendBannerShow(tag);
                break;
            case AdBannerType.WebView:
                WebViewBannerShow(tag);
                break;
            case AdBannerType.Imobile:
                ImobileBannerShow(tag);
                break;
            case AdBannerType.Zucks:
                ZucksBannerShow(tag);
                break;
            case AdBannerType.Admob:
                AdmobBannerShow(tag);
                break;
            case AdBannerType.Fluct:
                FluctBannerShow(BannerPoint.BOTTOM, tag);
                break;
            default:break;
        }
    }

    /// <summary>
    /// バナーの非表示をtag名から行います
    /// BannerHide
    /// </summary>
    /// <param name="tag">タグ名</param>
    public virtual void BannerHide(string tag = "")
    {
        // Mirrors BannerShow. For Fluct, hiding a tag that was never shown does nothing, because
        // the hide path never loads views.
        switch (TopBannerType)
        {
            case AdBannerType.Nend:
                NendBannerHide(tag);
                break;
            case AdBannerType.WebView:
                WebViewBannerHide(tag);
                break;
            case AdBannerType.Imobile:
                ImobileBannerHide(tag);
                break;
            case AdBannerType.Zucks:
                ZucksBannerHide(tag);
                break;
            case AdBannerType.Admob:
                AdmobBannerHide(tag);
                break;
            case AdBannerType.Fluct:
                FluctBannerHide(BannerPoint.TOP, tag);
                break;
            default: break;
        }

        switch (BottomBannerType)
        {
            case AdBannerType.Nend:
                NendBannerHide(tag);
                break;
            case AdBannerType.WebView:
                WebViewBannerHide(tag);
                break;
            case AdBannerType.Imobile:
                ImobileBannerHide(tag);
                break;
            case AdBannerType.Zucks:
                ZucksBannerHide(tag);
                break;
            case AdBannerType.Admob:
                AdmobBannerHide(tag);
                break;
            case AdBannerType.Fluct:
                FluctBannerHide(BannerPoint.BOTTOM, tag);
                break;
            default: break;
        }
    }

    /// <summary>
    /// レクタングルの表示処理
    /// RectangleShow
    /// </summary>
    /// <param name="tag">タグ名</param>
    public virtual void RectangleShow(string tag = "") {
        // An empty tag shows every rectangle of the selected network. Five forwards the tag to
        // AdInterstitial, and Fluct may create the view on this first show.
        switch (RectangleType) {
            case AdRectangleType.Nend:
                NendRectangleShow(tag);
                break;
            case AdRectangleType.WebView:
                WebViewRectangleShow(tag);
                break;
            case AdRectangleType.Imobile:
                ImobileRectangleShow(tag);
                break;
            case AdRectangleType.Zucks:
                ZucksRectangleShow(tag);
                break;
            case AdRectangleType.Admob:
                AdmobRectangleShow(tag);
                break;
            case AdRectangleType.Five:
                FiveRectanShow(tag);
                break;
            case AdRectangleType.Fluct:
                FluctRectangleShow(tag);
                break;
            default: break;
        }
    }

    /// <summary>
    /// レクタングルの非表示処理
    /// RectangleHide
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public virtual void RectangleHide(string tag = "") {
        // FiveRectanHide takes no tag, so hiding the Five rectangle ignores the tag argument.
        switch (RectangleType) {
            case AdRectangleType.Nend:
                NendRectangleHide(tag);
                break;
            case AdRectangleType.WebView:
                WebViewRectangleHide(tag);
                break;
            case AdRectangleType.Imobile:
                ImobileRectangleHide(tag);
                break;
            case AdRectangleType.Zucks:
                ZucksRectangleHide(tag);
                break;
            case AdRectangleType.Admob:
                AdmobRectangleHide(tag);
                break;
            case AdRectangleType.Five:
                FiveRectanHide();
                break;
            case AdRectangleType.Fluct:
                FluctRectangleHide(tag);
                break;
            default: break;
        }
    }

    /// <summary>
    /// インタースティシャル表示処理を行います。
    /// InterstitialShow
    /// </summary>
    public virtual void MoreAppShow()
    {
        AdManager.Log("AdManager->MoreAppShow");
        // Does nothing when no AdInterstitial singleton instance exists.
        if (Singleton<AdInterstitial>.Instance != null)
        {
            Singleton<AdInterstitial>.Instance.MoreAppShow();
        }
    }

    #endregion

    /// <summary>
    /// 広告Initを行います。
    /// _Init
    /// </summary>
    void _Init() {
        // Set first so any later Awake check skips this method.
        isinit = true;

        // Ads count as enabled only for the exact Act value "adon" under "adenable". Any other
        // value disables them.
        IsAd = Act.ActData.GetString("adenable") == "adon";

        Log("IsAd---->" + IsAd);

        // Network settings are cached before the slot types are resolved. Both must be in place
        // before any Init method runs.
        ASPSettingLoad();

        AdSettingLoad();

        // With ads disabled, every slot is forced to Nend and built from the Nend settings. This
        // path ignores both the configured modes and isadcreate.
        if (!IsAd)
        {
            if (IsJapan)
            {
                NendAdInit();
            }
            else
            {
                NendAdInit();
            }
            // Returns so the configured-network creation below does not also run.
            return;
        }

        // When false, the slot types are resolved but no ad objects exist until BannerTypeCreate
        // is called.
        if (isadcreate) {
            AdInit();
        }
    }

    /// <summary>
    /// NendAdInit
    /// Nend広告Initを行います。
    /// </summary>
    void NendAdInit() {
        // Overwrites the types loaded by AdSettingLoad so that later show and hide calls route to
        // Nend.
        TopBannerType = AdBannerType.Nend;
        BottomBannerType = AdBannerType.Nend;
        RectangleType = AdRectangleType.Nend;
        // After this path, isadcreate is true regardless of its inspector value.
        isadcreate = true;
        // BannerPoint.ALL is tested inside NendBannerInit with HasFlag, once for TOP and once for
        // BOTTOM.
        NendBannerInit(BannerPoint.ALL);
        NendRectangleInit();
    }

    #region NEND

    #region ALL_DESTROY

    /// <summary>
    /// 全NENDバナーの削除を行います。
    /// NendBannerDestroy
    /// </summary>
    void NendBannerDestroy() {
        // The dictionary is copied to a list before destroying. Unity's Destroy defers the actual
        // removal to the end of the frame, and Clear then drops the references.
        List<KeyValuePair<string, NendAdBanner>> list = ntbanners.ToList();
        for (int i = 0; i < list.Count; i++) {
            Destroy(list[i].Value.gameObject);
        }
        // Clearing lets a later Init store objects under the same tags again, since Init skips
        // tags that are already present.
        ntbanners.Clear();

        list = nbbanners.ToList();
        for (int i = 0; i < list.Count; i++) {
            Destroy(list[i].Value.gameObject);
        }
        nbbanners.Clear();

        // Rectangles are torn down the same way as the two banner dictionaries.
        list = nend_rectangles.ToList();
        for (int i = 0; i < list.Count; i++) {
            Destroy(list[i].Value.gameObject);
        }
        nend_rectangles.Clear();
    }

    #endregion

    #region INIT_CODE

    /// <summary>
    /// 各案件の広告コードをキャッシュします。
    /// NendBannerCodeCache
    /// </summary>
    void NendBannerCodeCache() {
        // All three caches are rebuilt on every call, so codes from an earlier pass do not carry
        // over when a change type is missing from the settings.
        top = new CacheIntCode();
        bottom = new CacheIntCode();
        bottomup = new CacheIntCode();

        List<AdNendSettings.AdBannerInfo> listtop = nenddata.GetTopBannerInfo;
        List<AdNendSettings.AdBannerInfo> listbottom = nenddata.GetBottomBannerInfo;

        // The top scan stops at the first News entry. If there is none, top keeps its new, empty
        // cache.
        NendBannerDataAccess(listtop, (AdNendSettings.AdBannerInfo info) =>
        {
            if (info.GetChangeType == AdNendSettings.BannerChangeType.News)
            {
                top.apikey = info.GetOSInfo.GetApiKey;
                top.spotid = info.GetOSInfo.GetSpotID;
                return true;
            }
            return false;
        });

        // ischeck counts matches across both change types, and the scan stops at the second BOTTOM
        // or BOTTOM_UP entry found. Example: [BOTTOM, BOTTOM_UP, BOTTOM] stops at index 1, so the
        // third entry never overwrites bottom. With [BOTTOM, BOTTOM] the scan stops at index 1
        // holding the second entry's codes, and bottomup stays empty.
        bool ischeck = false;
        NendBannerDataAccess(listbottom, (AdNendSettings.AdBannerInfo info) => {
            if (info.GetChangeType == AdNendSettings.BannerChangeType.BOTTOM)
            {
                bottom.apikey = info.GetOSInfo.GetApiKey;
                bottom.spotid = info.GetOSInfo.GetSpotID;
                if (ischeck) return true;
                ischeck = true;
            }
            else if(info.GetChangeType == AdNendSettings.BannerChangeType.BOTTOM_UP)
            {
                bottomup.apikey = info.GetOSInfo.GetApiKey;
                bottomup.spotid = info.GetOSInfo.GetSpotID;
                if (ischeck) return true;
                ischeck = true;
            }
            return false;
        });
    }

    /// <summary>
    /// 情報のキャッシュ
    /// NendBannerCodeChange
    /// </summary>
    /// <param name="tag"></param>
    CacheIntCode NendBannerCodeChange(string tag) {
        // Reads the Act value stored under the given key and copies the matching cache's codes.
        // Example: if Act maps "nend_bb_point" to "bottomup", the bottom banner gets bottomup's
        // apikey and spotid. Any other value returns a cache with nothing copied.
        // NendBannerCodeCache must run first, since top, bottom and bottomup start out null.
        CacheIntCode cache = new CacheIntCode();
        if (Act.ActData.GetString(tag) == "top") {
            cache.apikey = top.apikey;
            cache.spotid = top.spotid;
        }
        else if (Act.ActData.GetString(tag) == "bottom") {
            cache.apikey = bottom.apikey;
            cache.spotid = bottom.spotid;
        }
        else if (Act.ActData.GetString(tag) == "bottomup")
        {
            cache.apikey = bottomup.apikey;
            cache.spotid = bottomup.spotid;
        }
        return cache;
    }

    /// <summary>
    /// Return true to stop NendBannerDataAccess's scan early, or false to keep going.
    /// </summary>
    public delegate bool NendBannerAdCodeChange(AdNendSettings.AdBannerInfo info);

    /// <summary>
    /// データアクセスチャンス
    /// NendBannerDataAccess
    /// </summary>
    void NendBannerDataAccess(List<AdNendSettings.AdBannerInfo> infos, NendBannerAdCodeChange callback) {
        // Entries are visited in list order until the callback returns true. An empty list calls
        // the callback zero times.
        for (int i = 0; i < infos.Count; i++) {
            AdNendSettings.BannerChangeType tmp = infos[i].GetChangeType;
            if (callback(infos[i])){
                return;
            }
        }
    }

    #endregion

    #region INIT

    /// <summary>
    /// Nendバナー広告の生成を行います。
    /// NendTopBannerInit
    /// </summary>
    protected void NendBannerInit(BannerPoint point)
    {
        // The code cache is rebuilt before each creation pass so NendBannerCodeChange reads codes
        // from the current settings.
        NendBannerCodeCache();
        if (point.HasFlag(BannerPoint.TOP)) NendBannerInit("NendTopBanner", nenddata.GetTopBannerInfo, ntbanners);
        if (point.HasFlag(BannerPoint.BOTTOM)) NendBannerInit("NendBottomBanner", nenddata.GetBottomBannerInfo, nbbanners);
    }

    /// <summary>
    /// ParentTagInit
    /// </summary>
    void NendBannerInit(string label, List<AdNendSettings.AdBannerInfo> banners, Dictionary<string, NendAdBanner> nendbanners)
    {
        // An empty list creates nothing and skips the log.
        if (banners.Count > 0){
            // The nend_change switch is read once for the whole list and handed to every banner's
            // SetSettings.
            bool ischange = Act.ActData.GetString("nend_change") == "on";

            for (int i = 0; i < banners.Count; i++)
            {
                string tag = string.Empty;
                // The tag chosen here is an Act key, not a call tag. It selects which cached code
                // set NendBannerCodeChange copies. Change types other than these three leave it
                // empty.
                if (banners[i].GetChangeType == AdNendSettings.BannerChangeType.News) tag = "nend_tb_point";
                else if (banners[i].GetChangeType == AdNendSettings.BannerChangeType.BOTTOM) tag = "nend_bb_point";
                else if (banners[i].GetChangeType == AdNendSettings.BannerChangeType.BOTTOM_UP) tag = "nend_bu_point";

                // Every banner in the list gets its own freshly copied code set, even when two
                // banners share a change type.
                CacheIntCode codes = NendBannerCodeChange(tag);

                // Each banner gets its own GameObject, named with the label plus a two-digit
                // index; for example, i = 3 gives NendTopBanner03.
                NendAdBanner adbanner = new GameObject().AddComponent<NendAdBanner>();
                adbanner.name = AdExtensions.StringBuild(label, i.ToString("d2"));
                // Parented to the manager, so the banner is destroyed along with it.
                adbanner.transform.parent = transform;
                adbanner.transform.position = Vector3.zero;
                // SetSettings receives the settings entry, the nend_change flag and the code set
                // chosen above.
                adbanner.SetSettings(banners[i], ischange, codes);
                // All five events go to shared handlers, so OnBannerEvent reports "nend" without
                // saying which banner fired.
                adbanner.AdLoaded += OnNendFinishLoadBannerAd;
                adbanner.AdReceived += OnNendReceiveBannerAd;
                adbanner.AdFailedToReceive += OnNendFailToReceiveBannerAd;
                adbanner.AdClicked += OnNendClickBannerAd;
                adbanner.AdBacked += OnNendDismissScreen;

                // Only the first banner for each call tag is stored. A duplicate tag still gets a
                // GameObject, but show and hide never reach it.
                if (!nendbanners.ContainsKey(banners[i].GetCallTag))
                    nendbanners.Add(banners[i].GetCallTag, adbanner);
            }
            Log("Nend------->" + label + " _Init/" + nendbanners.Count);
        }
    }

    #endregion

    #region EVENTS

    void OnNendFinishLoadBannerAd(object sender, System.EventArgs args)
    {
        Log("Nendバナー広告のロードが完了しました。");
        // Listeners receive the provider name "nend"; Nend rectangles report "nendrect" so the two
        // can be told apart.
        if (OnBannerEvent != null) OnBannerEvent("nend", BannerState.LOAD_COMPLETE);
    }

    void OnNendClickBannerAd(object sender, System.EventArgs args)
    {
        Log("Nendバナー広告がクリックされました。");
        // Each click handler in this class sets the shared AdInterstitial.IsExclusion flag before
        // telling listeners.
        AdInterstitial.IsExclusion = true;
        if (OnBannerEvent != null) OnBannerEvent("nend", BannerState.CLICK);
    }

    /// <summary>
    /// Receipt is only logged; listeners learn of a successful load through AdLoaded instead.
    /// </summary>
    void OnNendReceiveBannerAd(object sender, System.EventArgs args)
    {
        Log("Nendバナー広告の受信に成功しました。");
    }

    void OnNendFailToReceiveBannerAd(object sender, NendAdErrorEventArgs args)
    {
        // Failures are logged as warnings with the network's message and reported as
        // BannerState.FAILD.
        LogWarning("Nendバナー広告の受信に失敗しました。\nエラーメッセージ: " + args.Message);
        if (OnBannerEvent != null) OnBannerEvent("nend", BannerState.FAILD);
    }

    void OnNendDismissScreen(object sender, System.EventArgs args)
    {
        // A return to the screen is only logged and raises no event.
        Log("Nendバナー広告が画面上に復帰しました。");
    }

    #endregion

    #region RECT

    /// <summary>
    /// Nendレクタングル広告の生成を行います。
    /// NendRectangleInit
    /// </summary>
    void NendRectangleInit()
    {
        // Margins are filled in first, then NendRectangleCreate builds every rectangle from the
        // same list. The margins written here therefore travel with each AdBannerInfo.
        List<AdNendSettings.AdBannerInfo> infos = nenddata.GetRectanInfo;
        if (infos.Count > 0)
        {
            Transform parent = transform;
            for (int i = 0; i < infos.Count; i++)
            {
                // Only entries with a GetBitGravity of 64 or more take their margins from a
                // placeholder in the scene. Other entries keep whatever margin the settings hold.
                if (infos[i].GetBitGravity >= 64){
                    // Direct children of the manager are walked in name order. A child's
                    // AdRectBase is used only when its tag equals the entry's call tag and the
                    // entry is SIZE_300x250.
                    foreach (Transform tr in parent.Cast<Transform>().OrderBy(t => t.name)){
                        AdRectBase rect = tr.GetComponent<AdRectBase>();
                        if (rect != null){
                            List<AdRectBaseoObj> objs = rect.BaseObjList;
                            if (rect.GetTag == infos[i].GetCallTag && infos[i].GetBannerSize == AdNendSettings.BannerSize.SIZE_300x250){
                                // Every object in BaseObjList overwrites all four margins, so the
                                // last object in the list decides them.
                                for (int j = 0; j < objs.Count; j++){
                                    // VertexUpdate is called before GetSize is read, and
                                    // VertexDisable after the four edges have been measured.
                                    objs[j].VertexUpdate();
                                    Bounds size = objs[j].GetSize;
                                    // Screen-space edges become inset margins from each screen
                                    // side. Example on a 1080x1920 screen: edges at x 240..840 and
                                    // y 600..1100 give left 240, top 1920 - 1100 = 820, right 1080
                                    // - 840 = 240 and bottom 600. The int casts drop fractions.
                                    int left = (int)AdCamera.WorldToScreenPoint(Vector3.right * size.min.x).x;
                                    int top = Screen.height - (int)AdCamera.WorldToScreenPoint(Vector3.up * size.max.y).y;
                                    int right = Screen.width - (int)AdCamera.WorldToScreenPoint(Vector3.right * size.max.x).x;
                                    int bottom = (int)AdCamera.WorldToScreenPoint(Vector3.up * size.min.y).y;
                                    objs[j].VertexDisable();
                                    infos[i].GetMargin.left = left;
                                    infos[i].GetMargin.top = top;
                                    infos[i].GetMargin.right = right;
                                    infos[i].GetMargin.bottom = bottom;
                                }
                            }
                        }
                    }
                }
            }
            NendRectangleCreate();
        }
    }

    /// <summary>
    /// レクタングルの生成
    /// NendRectangleCreate
    /// </summary>
    void NendRectangleCreate() {
        // Creates one rectangle for every settings entry, whether or not the margin pass above
        // found a placeholder for it.
        List<AdNendSettings.AdBannerInfo> banners = nenddata.GetRectanInfo;
        for (int i = 0; i < banners.Count; i++){
            NendAdBanner rectangle = new GameObject().AddComponent<NendAdBanner>();
            // Named NendAdRectangle plus a two-digit index, in list order.
            rectangle.name = AdExtensions.StringBuild("NendAdRectangle", i.ToString("d2"));
            rectangle.transform.parent = transform;
            rectangle.transform.position = Vector3.zero;
            // Uses the single-argument SetSettings, so rectangles get no nend_change flag and no
            // cached code set.
            rectangle.SetSettings(banners[i]);
            rectangle.AdLoaded += OnNendFinishLoadRectangleAd;
            rectangle.AdReceived += OnNendReceiveRectangleAd;
            rectangle.AdFailedToReceive += OnNendFailToReceiveRectangleAd;
            rectangle.AdClicked += OnNendClickRectangleAd;
            rectangle.AdBacked += OnNendRectangleDismissScreen;

            // As with banners, only the first rectangle for a call tag is stored.
            if (!nend_rectangles.ContainsKey(banners[i].GetCallTag))
                nend_rectangles.Add(banners[i].GetCallTag, rectangle);
        }
        Log("Nend------->Rectangle Init/" + nend_rectangles.Count);
    }

    #endregion

    #region RECT_EVENTS

    void OnNendFinishLoadRectangleAd(object sender, System.EventArgs args)
    {
        Log("Nendレクタングル広告のロードが完了しました。");
        // Reported as "nendrect" so listeners can tell rectangles from banners.
        if (OnBannerEvent != null) OnBannerEvent("nendrect", BannerState.LOAD_COMPLETE);
    }

    void OnNendClickRectangleAd(object sender, System.EventArgs args)
    {
        Log("Nendレクタングル広告がクリックされました。");
        AdInterstitial.IsExclusion = true;
        if (OnBannerEvent != null) OnBannerEvent("nendrect", BannerState.CLICK);
    }

    void OnNendReceiveRectangleAd(object sender, System.EventArgs args)
    {
        Log("Nendレクタングル広告の受信に成功しました。");
    }

    void OnNendFailToReceiveRectangleAd(object sender, NendAdErrorEventArgs args)
    {
        LogWarning("Nendレクタングル広告の受信に失敗しました。エラーメッセージ: " + args.Message);
        // Rectangle failures are logged as warnings and reported as FAILD under "nendrect".
        if (OnBannerEvent != null) OnBannerEvent("nendrect", BannerState.FAILD);
    }

    void OnNendRectangleDismissScreen(object sender, System.EventArgs args)
    {
        Log("Nendレクタングル広告が画面上に復帰しました。");
    }

    #endregion

    #region NEND_SHOW_HIDE

    /// <summary>
    /// バナーの表示をtag名から行います
    /// NendBannerShow
    /// </summary>
    /// <param name="tag">タグ名</param>
    public void NendBannerShow(string tag = "")
    {
        // An entry is shown when its key equals tag, or when tag is null or empty. So
        // NendBannerShow() with no argument shows every Nend banner in both slots.
        foreach (var banner in ntbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
        foreach (var banner in nbbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
    }

    /// <summary>
    /// バナーの非表示をtag名から行います
    /// NendBannerHide
    /// </summary>
    /// <param name="tag">タグ名</param>
    public void NendBannerHide(string tag = "")
    {
        // Uses the same matching as NendBannerShow, in both slots.
        foreach (var banner in ntbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
        foreach (var banner in nbbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
    }

    /// <summary>
    /// レクタングルの表示処理
    /// NendRectangleShow
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void NendRectangleShow(string tag = "") {
        // Uses the same tag rule for rectangles: an exact key, or all of them for an empty tag.
        foreach (var banner in nend_rectangles) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
    }

    /// <summary>
    /// レクタングルの非表示処理
    /// NendRectangleHide
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void NendRectangleHide(string tag = "") {
        foreach (var banner in nend_rectangles) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
    }

    #endregion

    #endregion

    #region WEBVIEW

    #region ALL_DESTROY

    /// <summary>
    /// 全WEBバナーの削除を行います。
    /// WebviewBannerDestroy
    /// </summary>
    void WebviewBannerDestroy()
    {
        // Copies, destroys and clears each dictionary as NendBannerDestroy does.
        List<KeyValuePair<string, AdWebViewBanner>> list = wtbanners.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i].Value.gameObject);
        }
        wtbanners.Clear();

        list = wbbanners.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i].Value.gameObject);
        }
        wbbanners.Clear();

        list = webview_rectangles.ToList();
        for(int i = 0;i < list.Count;i++)
        {
            Destroy(list[i].Value.gameObject);
        }
        webview_rectangles.Clear();
    }

    #endregion

    #region INIT

    /// <summary>
    /// WEBバナー広告の生成を行います。
    /// WebViewTopBannerInit
    /// </summary>
    protected void WebViewBannerInit(BannerPoint point)
    {
        // Unlike Nend there is no code cache; each banner is set up from its BannerInfo alone.
        if (point.HasFlag(BannerPoint.TOP)) WebViewBannerInit("WebTopBanner", webviewdata.GetTopBannerInfo, wtbanners);
        if (point.HasFlag(BannerPoint.BOTTOM)) WebViewBannerInit("WebBottomBanner", webviewdata.GetBottomBannerInfo, wbbanners);
    }

    /// <summary>
    /// WEBVIEW広告生成処理
    /// この処理は通知系の広告を作成するために少々強引に作成しています。
    /// WebviewCreate
    /// </summary>
    /// <param name="adtag">広告タグ</param>
    public void WebviewCreate(string adtag)
    {
        // Creates banners for one name outside the normal init pass, searching both the top and
        // the bottom lists. Every entry whose name equals adtag gets a new object.
        List<AdWebViewSettings.BannerInfo> topdata = webviewdata.GetTopBannerInfo;
        if (topdata.Count > 0)
        {
            for(int i = 0;i < topdata.Count;i++)
            {
                AdWebViewSettings.BannerInfo info = topdata[i];
                // Names are compared exactly, so an adtag found in neither list creates nothing.
                if (info.name == adtag)
                {
                    GameObject go = new GameObject();
                    go.name = AdExtensions.StringBuild("webview_bottom", i.ToString("d2"));
                    go.transform.parent = transform;
                    go.transform.position = Vector3.zero;
                    AdWebViewBanner banner = go.AddComponent<AdWebViewBanner>();
                    banner.BannerInit(info);
                    // If the name is already stored, for example from an earlier WebViewBannerInit
                    // or WebviewCreate, the new object stays under the manager but is not tracked.
                    if (!wtbanners.ContainsKey(info.name)) wtbanners.Add(info.name, banner);
                }
            }
        }

        // Bottom entries go into wbbanners, where WebViewBannerShow and WebViewBannerHide reach
        // them.
        List<AdWebViewSettings.BannerInfo> bottomdata = webviewdata.GetBottomBannerInfo;
        if(bottomdata.Count > 0)
        {
            for(int i = 0;i < bottomdata.Count;i++)
            {
                AdWebViewSettings.BannerInfo info = bottomdata[i];
                if(info.name == adtag)
                {
                    GameObject go = new GameObject();
                    go.name = AdExtensions.StringBuild("webview_bottom", i.ToString("d2"));
                    go.transform.parent = transform;
                    go.transform.position = Vector3.zero;
                    AdWebViewBanner banner = go.AddComponent<AdWebViewBanner>();
                    banner.BannerInit(info);
                    if (!wbbanners.ContainsKey(info.name)) wbbanners.Add(info.name, banner);
                }
            }
        }
    }

    void WebViewBannerInit(string label, List<AdWebViewSettings.BannerInfo> banners, Dictionary<string, AdWebViewBanner> webviewbanners)
    {
        // An empty list creates nothing and skips the log.
        if (banners.Count > 0)
        {
            for (int i = 0;i < banners.Count;i++)
            {
                AdWebViewSettings.BannerInfo info = banners[i];
                GameObject go = new GameObject();
                go.name = AdExtensions.StringBuild(label, i.ToString("d2"));
                go.transform.parent = transform;
                go.transform.position = Vector3.zero;
                AdWebViewBanner banner = go.AddComponent<AdWebViewBanner>();
                banner.BannerInit(info);
                // Keyed by info.name; a repeated name keeps the first banner.
                if (!webviewbanners.ContainsKey(info.name)) webviewbanners.Add(info.name, banner);
            }
            Log("WebView-------> " + label + "_Init/" + webviewbanners.Count);
        }
    }

    #endregion

    #region WEBRECT

    void WebViewRectangleInit()
    {
        // Margins are computed for every rectangle entry before WebViewRectangleCreate builds
        // them.
        if (webviewdata.GetRectangleInfo.Count > 0)
        {
            Transform parent = transform;
            for (int i = 0; i < webviewdata.GetRectangleInfo.Count; i++)
            {
                AdWebViewSettings.BannerInfo info = webviewdata.GetRectangleInfo[i];
                // Margins start at zero. An entry whose gravity is neither CUSTOM nor CENTER, or a
                // CUSTOM entry with no matching placeholder, gets 0, 0, 0, 0.
                int l = 0, t = 0, r = 0, b = 0;
                if (info.gravity == AdWebViewSettings.Gravity.CUSTOM)
                {
                    // GetComponentsInChildren searches the manager and all of its descendants, not
                    // only the direct children the Nend pass uses. Matches are taken in name
                    // order, and the last measured object sets the margins.
                    foreach (AdRectBase tr in parent.GetComponentsInChildren<AdRectBase>().OrderBy(rb => rb.name))
                    {
                        if (tr != null && tr.GetTag == info.name)
                        {
                            List<AdRectBaseoObj> objs = tr.BaseObjList;
                            for (int j = 0; j < objs.Count; j++)
                            {
                                objs[j].VertexUpdate();
                                Bounds size = objs[j].GetSize;
                                // CeilToInt rounds up, so an edge at 240.2 gives 241 where the
                                // Nend pass's int cast gives 240.
                                l = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * size.min.x).x);
                                t = Screen.height - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * size.max.y).y);
                                r = Screen.width - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * size.max.x).x);
                                b = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * size.min.y).y);
                                objs[j].VertexDisable();
                            }
                        }
                    }
                }
                else if (info.gravity == AdWebViewSettings.Gravity.CENTER)
                {
                    // Centers a 300x250 box scaled by DeviceInfo.WebDpiRatio, and Screen.width / 2
                    // is integer division. Example: 1080x1920 with ratio 3 gives l = ceil(540 -
                    // 450) = 90, t = 1920 - ceil(960 + 375) = 585, r = 1080 - ceil(540 + 450) = 90
                    // and b = ceil(960 - 375) = 585.
                    l = Mathf.CeilToInt(Screen.width / 2 - (((float)300f / 2) * DeviceInfo.WebDpiRatio));
                    t = Screen.height - Mathf.CeilToInt(Screen.height / 2 + ((float)250f / 2 * DeviceInfo.WebDpiRatio));
                    r = Screen.width - Mathf.CeilToInt(Screen.width / 2 + (((float)300f / 2) * DeviceInfo.WebDpiRatio));
                    b = Mathf.CeilToInt(Screen.height / 2 - ((float)250f / 2 * DeviceInfo.WebDpiRatio));
                }
                // Written into the entry's margin, where RectangleInit reads it in
                // WebViewRectangleCreate.
                info.margin.SetMargin(l, t, r, b);
            }
            WebViewRectangleCreate();
        }
    }

    void WebViewRectangleCreate()
    {
        // Builds one object per rectangle entry using RectangleInit rather than BannerInit. The
        // settings list is read again, so it carries the margins set above.
        for(int i = 0;i < webviewdata.GetRectangleInfo.Count;i++)
        {
            AdWebViewSettings.BannerInfo info = webviewdata.GetRectangleInfo[i];
            GameObject go = new GameObject();
            go.name = AdExtensions.StringBuild("WebViewAdRectangle", i.ToString("d2"));
            go.transform.parent = transform;
            go.transform.position = Vector3.zero;
            AdWebViewBanner banner = go.AddComponent<AdWebViewBanner>();
            banner.RectangleInit(info);
            // Keyed by name; the first rectangle for a name wins.
            if (!webview_rectangles.ContainsKey(info.name)) webview_rectangles.Add(info.name, banner);
        }
        Log("Nend------->Rectangle Init/" + nend_rectangles.Count);
    }

    #endregion

    #region WEBVIEW_SHOW_HIDE

    /// <summary>
    /// バナーの表示をtag名から行います
    /// WebViewBannerShow
    /// </summary>
    /// <param name="tag">タグ</param>
    public void WebViewBannerShow(string tag = "")
    {
        // Same matching rule as NendBannerShow: an equal key, or every entry when tag is empty.
        foreach (KeyValuePair<string,AdWebViewBanner> kvp in wtbanners) if (kvp.Key == tag || string.IsNullOrEmpty(tag)) kvp.Value.Show();
        foreach (KeyValuePair<string, AdWebViewBanner> kvp in wbbanners) if (kvp.Key == tag || string.IsNullOrEmpty(tag)) kvp.Value.Show();
    }

    /// <summary>
    /// バナーの非表示をtag名から行います
    /// WebViewBannerHide
    /// </summary>
    /// <param name="tag"></param>
    public void WebViewBannerHide(string tag = "")
    {
        foreach (KeyValuePair<string, AdWebViewBanner> kvp in wtbanners) if (kvp.Key == tag || string.IsNullOrEmpty(tag)) kvp.Value.Hide();
        foreach (KeyValuePair<string, AdWebViewBanner> kvp in wbbanners) if (kvp.Key == tag || string.IsNullOrEmpty(tag)) kvp.Value.Hide();
    }

    /// <summary>
    /// レクタングルの表示処理
    /// WebViewRectangleShow
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void WebViewRectangleShow(string tag = "")
    {
        // Shows web view rectangles by the same tag rule.
        foreach (KeyValuePair<string, AdWebViewBanner> rect in webview_rectangles) if (rect.Key == tag || string.IsNullOrEmpty(tag)) rect.Value.Show();
    }

    /// <summary>
    /// レクタングルの非表示処理
    /// WebViewRectangleHide
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void WebViewRectangleHide(string tag = "")
    {
        foreach (KeyValuePair<string, AdWebViewBanner> rect in webview_rectangles) if (rect.Key == tag || string.IsNullOrEmpty(tag)) rect.Value.Hide();
    }

    #endregion

    #region WEBICON

    void WebViewIconInit()
    {
        Transform parent = transform;
        // Measures a placeholder for each icon first, then creates every icon. An empty icon list
        // skips both steps.
        if(webviewdata.GetIconInfo.Count > 0)
        {
            for(int i = 0;i < webviewdata.GetIconInfo.Count;i++)
            {
                AdWebViewSettings.IconInfo info = webviewdata.GetIconInfo[i];
                // Only direct children are searched, in name order, matched by the icon's name.
                foreach (Transform tr in parent.Cast<Transform>().OrderBy(t => t.name))
                {
                    AdRectBase rect = tr.GetComponent<AdRectBase>();
                    if (rect != null && rect.GetTag == info.name)
                    {
                        List<AdRectBaseoObj> objs = rect.BaseObjList;
                        // The j < 1 bound limits measurement to the first object in BaseObjList;
                        // any later objects are ignored.
                        for (int j = 0;j < objs.Count && j < 1; j++)
                        {
                            objs[j].VertexUpdate();
                            Bounds size = objs[j].GetSize;
                            // Uses the same inset-from-edge conversion as the rectangle pass,
                            // rounded up with CeilToInt.
                            int left = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * size.min.x).x);
                            int top = Screen.height - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * size.max.y).y);
                            int right = Screen.width - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * size.max.x).x);
                            int bottom = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * size.min.y).y);
                            objs[j].VertexDisable();
                            // SetMargin runs inside the child loop, so with several matching
                            // children the last one in name order wins.
                            info.margin.SetMargin(left, top, right, bottom);
                        }
                    }
                }
            }

            WebViewIconCreate();
        }
    }

    void WebViewIconCreate()
    {
        for(int i = 0;i < webviewdata.GetIconInfo.Count;i++)
        {
            AdWebViewSettings.IconInfo info = webviewdata.GetIconInfo[i];
            GameObject go = new GameObject();
            go.name = AdExtensions.StringBuild("WebViewAdIcon", i.ToString("d2"));
            go.transform.parent = transform;
            go.transform.position = Vector3.zero;
            // Icons are set up through Init with their IconInfo and stored in webview_icons by
            // name.
            AdWebViewIcon icon = go.AddComponent<AdWebViewIcon>();
            icon.Init(info);
            if (!webview_icons.ContainsKey(info.name)) webview_icons.Add(info.name, icon);
        }
        Log("WebView------->Icon Init/" + webview_icons.Count);
    }

    #endregion

    #region WEBICON_SHOW_HIDE

    /// <summary>
    /// アイコンの表示を行います。
    /// WebViewIconShow
    /// </summary>
    /// <param name="tag"></param>
    public void WebViewIconShow(string tag = "")
    {
        // Shows icons by exact name, or all of them for an empty tag.
        foreach (KeyValuePair<string, AdWebViewIcon> kvp in webview_icons) if (kvp.Key == tag || string.IsNullOrEmpty(tag)) kvp.Value.Show();
    }

    /// <summary>
    /// アイコンの非表示を行います。
    /// WebViewIconHide
    /// </summary>
    /// <param name="tag"></param>
    public void WebViewIconHide(string tag = "")
    {
        // Hides icons with the same tag rule.
        foreach (KeyValuePair<string, AdWebViewIcon> kvp in webview_icons) if (kvp.Key == tag || string.IsNullOrEmpty(tag)) kvp.Value.Hide();
    }

    #endregion

    #endregion

    #region ZUCKSHOT

    #region ALL_DESTROY

    /// <summary>
    /// 全Zucksバナーの削除を行います。
    /// ZucksBannerDestroy
    /// </summary>
    void ZucksBannerDestroy() {
        // Copies, destroys and clears each Zucks dictionary as the other teardown methods do.
        List<KeyValuePair<string, ZucksAdRelativeBanner>> list = ztbanners.ToList();
        for (int i = 0; i < list.Count; i++) {
            Destroy(list[i].Value.gameObject);
        }
        ztbanners.Clear();

        list = zbbanners.ToList();
        for (int i = 0; i < list.Count; i++) {
            Destroy(list[i].Value.gameObject);
        }
        zbbanners.Clear();

        list = zucks_rectangles.ToList();
        for (int i = 0; i < list.Count; i++) {
            Destroy(list[i].Value.gameObject);
        }
        zucks_rectangles.Clear();
    }

    #endregion

    #region INIT

    /// <summary>
    /// Zucksの各バナーInit
    /// ZucksBannerInit
    /// </summary>
    protected void ZucksBannerInit(BannerPoint point)
    {
        // Both slots share the same three handlers, which report "zucks".
        if (point.HasFlag(BannerPoint.TOP)) ZucksBannerInit("ZuckTopBanner", zucksdata.GetTopBannerInfo, ztbanners);
        if (point.HasFlag(BannerPoint.BOTTOM)) ZucksBannerInit("ZuckBottomBanner", zucksdata.GetBottomBannerInfo, zbbanners);
    }

    void ZucksBannerInit(string label, List<AdZucksSettings.BannerInfo> datas, Dictionary<string, ZucksAdRelativeBanner> banners)
    {
        // An empty list creates nothing and skips the log.
        if (datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {

                GameObject go = new GameObject();
                go.name = AdExtensions.StringBuild(label, i.ToString("d2"));
                go.transform.parent = transform;
                go.transform.position = Vector3.zero;
                // Each banner gets its BannerInfo through Init, plus receive, tap and fail hooks.
                ZucksAdRelativeBanner banner = go.AddComponent<ZucksAdRelativeBanner>();
                banner.Init(datas[i]);
                banner.OnReceiveAd += OnZucksHandleReceiveAd;
                banner.OnTapAd += OnZucksHandleTapAd;
                banner.OnFailAd += OnZucksHandleFailAd;

                // Keyed by BannerInfo.name; the first banner for a name wins.
                if (!banners.ContainsKey(datas[i].name))
                    banners.Add(datas[i].name, banner);
            }
            Log("Zucks------->" + label + " Init/" + banners.Count);
        }
    }

    #endregion

    #region RECT

    /// <summary>
    /// Zucksレクタングル広告の初期化を行います
    /// ZucksRectangleInit
    /// </summary>
    void ZucksRectangleInit() {
        // Unlike Nend and WebView, Zucks rectangles get no margin pass from scene placeholders and
        // are created directly. No count is logged.
        List<AdZucksSettings.BannerInfo> banners = zucksdata.GetRectangleInfo;
        if (banners.Count > 0) {
            Transform parent = transform;
            for (int i = 0; i < banners.Count; i++) {
                AdZucksSettings.BannerInfo info = banners[i];

                GameObject go = new GameObject();
                go.name = AdExtensions.StringBuild("ZucksAdRectangle", i.ToString("d2"));
                go.transform.parent = parent;
                go.transform.position = Vector3.zero;
                ZucksAdRelativeBanner rect = go.AddComponent<ZucksAdRelativeBanner>();
                rect.Init(info);
                // Rectangle events go to the Rect handlers, which report "zucksrect".
                rect.OnReceiveAd += OnZucksRectHandleReceiveAd;
                rect.OnTapAd += OnZucksRectHandleTapAd;
                rect.OnFailAd += OnZucksRectHandleFailAd;
                if (!zucks_rectangles.ContainsKey(info.name))
                    zucks_rectangles.Add(info.name, rect);
            }
        }
    }

    #endregion

    #region ZUCKSSHOWHIDE

    /// <summary>
    /// バナーの表示をtag名から行います
    /// ZucksBannerShow
    /// </summary>
    /// <param name="tag">バナー用タグ名</param>
    public void ZucksBannerShow(string tag) {
        // ZucksBannerShow has no default argument, unlike most other networks' show methods.
        // Callers pass an empty tag to show all.
        foreach (var banner in ztbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
        foreach (var banner in zbbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
    }

    /// <summary>
    /// バナーの非表示をtag名から行います
    /// ZucksBannerHide
    /// </summary>
    /// <param name="tag"></param>
    public void ZucksBannerHide(string tag) {
        foreach (var banner in ztbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
        foreach (var banner in zbbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
    }

    /// <summary>
    /// レクタングルの表示処理
    /// ZucksRectangleShow
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void ZucksRectangleShow(string tag) {
        // Shows Zucks rectangles by exact name, or all of them for an empty tag.
        foreach (var rect in zucks_rectangles) if (rect.Key == tag || string.IsNullOrEmpty(tag)) rect.Value.Show();
    }

    /// <summary>
    /// レクタングルの非表示処理
    /// ZucksRectangleHide
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void ZucksRectangleHide(string tag) {
        foreach (var rect in zucks_rectangles) if (rect.Key == tag || string.IsNullOrEmpty(tag)) rect.Value.Hide();
    }

    #endregion

    #region EVENTS

    /// <summary>
    /// Zucks広告受信イベント
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="e">イベント</param>
    void OnZucksHandleReceiveAd(object sender, System.EventArgs e)
    {
        Log("Zucks広告情報ロード完了");
        // A received ad is reported to listeners as LOAD_COMPLETE.
        if (OnBannerEvent != null) OnBannerEvent("zucks", BannerState.LOAD_COMPLETE);
    }

    /// <summary>
    /// Zucks広告タップイベント
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="e">イベント</param>
    void OnZucksHandleTapAd(object sender, System.EventArgs e)
    {
        Log("Zucks広告タップ");
        // A tap sets AdInterstitial.IsExclusion and is reported as CLICK.
        AdInterstitial.IsExclusion = true;
        if (OnBannerEvent != null) OnBannerEvent("zucks", BannerState.CLICK);
    }

    /// <summary>
    /// Zucks広告失敗イベント
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="e">イベント</param>
    void OnZucksHandleFailAd(object sender, System.EventArgs e)
    {
        Log("Zucks広告情報ロードエラー");
        // A failure is reported as FAILD with no detail.
        if (OnBannerEvent != null) OnBannerEvent("zucks", BannerState.FAILD);
    }

    /// <summary>
    /// Zucksレクタン広告受信イベント
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="e">イベント</param>
    void OnZucksRectHandleReceiveAd(object sender, System.EventArgs e) {
        Log("Zucksレクタン広告情報ロード完了");
        // Rectangle events use "zucksrect" so listeners can tell them from banners.
        if (OnBannerEvent != null) OnBannerEvent("zucksrect", BannerState.LOAD_COMPLETE);
    }

    /// <summary>
    /// Zucksレクタン広告タップイベント
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="e">イベント</param>
    void OnZucksRectHandleTapAd(object sender, System.EventArgs e) {
        Log("Zucksレクタン広告タップ");
        AdInterstitial.IsExclusion = true;
        if (OnBannerEvent != null) OnBannerEvent("zucksrect", BannerState.CLICK);
    }

    /// <summary>
    /// Zucksレクタン広告失敗イベント
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="e">イベント</param>
    void OnZucksRectHandleFailAd(object sender, System.EventArgs e) {
        Log("Zucksレクタン広告情報ロードエラー");
        if (OnBannerEvent != null) OnBannerEvent("zucksrect", BannerState.FAILD);
    }

    #endregion

    #endregion

    #region IMOBILE

    #region ALL_DESTROY

    /// <summary>
    /// 全IMOBILEバナーの削除を行います。
    /// ImobileBannerDestroy
    /// </summary>
    void ImobileBannerDestroy()
    {
        // Copies, destroys and clears each Imobile dictionary.
        List<KeyValuePair<string, ImobileAdBanner>> list = itbanners.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i].Value.gameObject);
        }
        itbanners.Clear();

        list = ibbanners.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i].Value.gameObject);
        }
        ibbanners.Clear();

        list = imobile_rectangles.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i].Value.gameObject);
        }
        imobile_rectangles.Clear();
    }

    #endregion

    #region INIT

    /// <summary>
    /// イモバイルバナー広告の生成を行います。
    /// ImobileBannerInit
    /// </summary>
    protected void ImobileBannerInit(BannerPoint point)
    {
        // Top and bottom go to separate dictionaries but share one set of handlers, which report
        // "imobile".
        if (point.HasFlag(BannerPoint.TOP)) ImobileBannerInit("ImobileTopBanner", imobiledata.GetTopBannerInfo, itbanners);
        if (point.HasFlag(BannerPoint.BOTTOM)) ImobileBannerInit("ImobileBottomBanner", imobiledata.GetBottomBannerInfo, ibbanners);
    }

    /// <summary>
    /// バナーの初期化を行います
    /// ImobileBottomBannerInit
    /// /アイモバイル用のバナー広告を生成する
    /// </summary>
    void ImobileBannerInit(string label, List<AdImobileSettings.AdInlineInfo> datas, Dictionary<string, ImobileAdBanner> banners)
    {
        if (datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                // The component is added to a fresh GameObject and named through the component,
                // which renames that GameObject.
                ImobileAdBanner banner = new GameObject().AddComponent<ImobileAdBanner>();
                banner.name = AdExtensions.StringBuild(label, i.ToString("d2"));
                banner.transform.parent = transform;
                banner.transform.position = Vector3.zero;
                // Receives both the shared Imobile settings block and the per-spot entry.
                banner.SetBannerSettings(imobiledata, datas[i]);
                // Five events are wired: ready, show, click, close and fail.
                banner.OnImobileReady += imobileSdkAdsSpotDidReady;
                banner.OnImobileShow += imobileSdkAdsSpotDidShow;
                banner.OnImobileClick += imobileSdkAdsSpotDidClick;
                banner.OnImobileClose += imobileSdkAdsSpotDidClose;
                banner.OnImobileFaild += imobileSdkAdsSpotDidFail;
                // Only the first banner for each call tag is stored.
                if (!banners.ContainsKey(datas[i].GetCallTag))
                    banners.Add(datas[i].GetCallTag, banner);

            }
            Log("Imobile------->" + label + "_Init/" + itbanners.Count);
        }
    }

    #endregion

    #region ImobileSHOWHIDE

    /// <summary>
    /// バナーの表示をtag名から行います
    /// ImobileBannerShow
    /// </summary>
    /// <param name="tag"></param>
    public void ImobileBannerShow(string tag = "")
    {
        // Shows in both slots by exact call tag, or everything for an empty tag.
        foreach (var banner in itbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
        foreach (var banner in ibbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
    }

    /// <summary>
    /// バナーの非表示をtag名から行います
    /// ImobileBannerHide
    /// </summary>
    /// <param name="tag"></param>
    public void ImobileBannerHide(string tag = "")
    {
        foreach (var banner in itbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
        foreach (var banner in ibbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
    }

    #endregion

    #region RECTS

    void ImobileRectangleInit()
    {
        // Rectangles use SetRectanSettings and separate handlers that report "imobilerect". No
        // margin pass runs for this network.
        List<AdImobileSettings.AdInlineInfo> infos = imobiledata.GetRectanInfo;
        if (infos.Count > 0)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                ImobileAdBanner rectangle = new GameObject().AddComponent<ImobileAdBanner>();
                rectangle.name = AdExtensions.StringBuild("ImobileAdRectangle", i.ToString("d2"));
                rectangle.transform.parent = transform;
                rectangle.transform.position = Vector3.zero;
                rectangle.SetRectanSettings(imobiledata, infos[i]);
                rectangle.OnImobileReady += imobileRectSdkAdsSpotDidReady;
                rectangle.OnImobileShow += imobileRectSdkAdsSpotDidShow;
                rectangle.OnImobileClick += imobileRectSdkAdsSpotDidClick;
                rectangle.OnImobileClose += imobileRectSdkAdsSpotDidClose;
                rectangle.OnImobileFaild += imobileRectSdkAdsSpotDidFail;
                // Only the first rectangle for each call tag is stored.
                if(!imobile_rectangles.ContainsKey(infos[i].GetCallTag))
                    imobile_rectangles.Add(infos[i].GetCallTag, rectangle);
            }
            Log("Imobile------->Rectangle Init/" + imobile_rectangles.Count);
        }
    }

    /// <summary>
    /// レクタングルの表示処理
    /// ImobileRectangleShow
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void ImobileRectangleShow(string tag = "")
    {
        // Shows Imobile rectangles by exact call tag, or all of them for an empty tag.
        foreach (var banner in imobile_rectangles) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
    }

    /// <summary>
    /// レクタングルの非表示処理
    /// ImobileRectangleHide
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void ImobileRectangleHide(string tag = "")
    {
        foreach (var banner in imobile_rectangles) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
    }

    #endregion

    #region EVENTS

    void imobileSdkAdsSpotDidReady(string value)
    {
        Log("imobile広告情報ロード完了");
        // Ready is reported as LOAD_COMPLETE.
        if (OnBannerEvent != null) OnBannerEvent("imobile", BannerState.LOAD_COMPLETE);
    }

    //広告表示時に呼ばれる。
    void imobileSdkAdsSpotDidShow(string value)
    {
        // Display is only logged.
        Log("imobile表示");
    }

    /// <summary>
    /// 広告タップ時に呼ばれる
    /// </summary>
    /// <param name="value"></param>
    void imobileSdkAdsSpotDidClick(string value)
    {
        Log("imobile広告タップ");
        AdInterstitial.IsExclusion = true;
        if (OnBannerEvent != null) OnBannerEvent("imobile", BannerState.CLICK);
    }

    //広告アプリから戻った時に呼ばれる。
    void imobileSdkAdsSpotDidClose(string value)
    {
        Log("imobile広告閉じる");
        // For Imobile, returning from the ad is reported as BannerState.CLOSE.
        if (OnBannerEvent != null) OnBannerEvent("imobile", BannerState.CLOSE);
    }

    /// <summary>
    /// 広告失敗イベント
    /// </summary>
    /// <param name="spotIdAndFailReason">失敗理由</param>
    void imobileSdkAdsSpotDidFail(string spotIdAndFailReason)
    {
        Log("imobile広告情報ロードエラー");
        // The fail reason string is not passed on; listeners get only FAILD.
        if (OnBannerEvent != null) OnBannerEvent("imobile", BannerState.FAILD);
    }

    void imobileRectSdkAdsSpotDidReady(string value)
    {
        Log("imobileレクタン広告情報ロード完了");
        // Rectangle ready is reported as LOAD_COMPLETE under "imobilerect".
        if (OnBannerEvent != null) OnBannerEvent("imobilerect", BannerState.LOAD_COMPLETE);
    }

    //広告表示時に呼ばれる。
    void imobileRectSdkAdsSpotDidShow(string value)
    {
        Log("imobileレクタン表示");
    }

    /// <summary>
    /// 広告タップ時に呼ばれる
    /// </summary>
    /// <param name="value"></param>
    void imobileRectSdkAdsSpotDidClick(string value)
    {
        Log("imobileレクタン広告タップ");
        AdInterstitial.IsExclusion = true;
        // Rectangle taps set IsExclusion and report CLICK under "imobilerect".
        if (OnBannerEvent != null) OnBannerEvent("imobilerect", BannerState.CLICK);
    }

    //広告アプリから戻った時に呼ばれる。
    void imobileRectSdkAdsSpotDidClose(string value)
    {
        Log("imobileレクタン広告閉じる");
        if (OnBannerEvent != null) OnBannerEvent("imobilerect", BannerState.CLOSE);
    }

    /// <summary>
    /// 広告失敗イベント
    /// </summary>
    /// <param name="spotIdAndFailReason">失敗理由</param>
    void imobileRectSdkAdsSpotDidFail(string spotIdAndFailReason)
    {
        Log("imobileレクタン広告情報ロードエラー");
        // Rectangle failures report FAILD under "imobilerect", again without the reason.
        if (OnBannerEvent != null) OnBannerEvent("imobilerect", BannerState.FAILD);
    }

    #endregion

    #endregion

    #region ADMOB

    #region ALL_DESTROY

    /// <summary>
    /// Admobバナー削除処理
    /// AdmobBannerDestroy
    /// </summary>
    void AdmobBannerDestroy()
    {
        // Copies, destroys and clears each Admob dictionary, rectangles included.
        List<KeyValuePair<string, AdmobBanner>> list = admob_tbanners.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i].Value.gameObject);
        }
        admob_tbanners.Clear();

        list = admob_bbanners.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i].Value.gameObject);
        }
        admob_bbanners.Clear();

        list = admob_rectans.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i].Value.gameObject);
        }
        admob_rectans.Clear();
    }

    #endregion

    #region BANNER_INIT

    /// <summary>
    /// バナーの初期化を行います
    /// AdmobBannerInit
    /// </summary>
    protected void AdmobBannerInit(BannerPoint point)
    {
        // No event handlers are wired for Admob here, so Admob ads never raise OnBannerEvent
        // through this class.
        if (point.HasFlag(BannerPoint.TOP)) AdmobBannerInit("AdmobTopBanner", admobdata.GetTopBannerInfo, admob_tbanners);
        if (point.HasFlag(BannerPoint.BOTTOM)) AdmobBannerInit("AdmobBottomBanner", admobdata.GetBottomBannerInfo, admob_bbanners);
    }

    void AdmobRectangleInit()
    {
        // Rectangles reuse the banner initializer with the rectangle list, their own label and
        // admob_rectans.
        AdmobBannerInit("AdmobRectangle", admobdata.GetRectangleInfo, admob_rectans);
    }

    void AdmobBannerInit(string label, List<AdBaseBanner> datas, Dictionary<string, AdmobBanner> banners)
    {
        if (datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                // Named with the label plus a two-digit index.
                AdmobBanner banner = new GameObject().AddComponent<AdmobBanner>();
                banner.name = AdExtensions.StringBuild(label, i.ToString("d2"));
                banner.transform.parent = transform;
                // Sets localPosition where the other networks set position.
                banner.transform.localPosition = Vector3.zero;
                // Every banner receives the shared test ID info from admobdata alongside its own
                // entry.
                banner.Init(admobdata.GetTestIDInfo, datas[i]);
                // Only the first banner for each call tag is stored.
                if (!banners.ContainsKey(datas[i].GetCallTag))
                    banners.Add(datas[i].GetCallTag, banner);
            }
            Log("Admob------->" + label + "_Init/" + banners.Count);
        }
    }

    #endregion

    #region AdmobSHOWHIDE

    /// <summary>
    /// バナーの表示をtag名から行います
    /// AdmobBannerShow
    /// </summary>
    /// <param name="tag"></param>
    public void AdmobBannerShow(string tag = "")
    {
        // Shows in both slots by exact tag, or everything for an empty tag.
        foreach (var banner in admob_tbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
        foreach (var banner in admob_bbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
    }

    public GoogleMobileAds.Api.BannerView AdmobBannerShow(BannerPoint point, string adtag)
    {
        // This overload shows one banner by exact tag and returns its banner.Self view. An empty
        // tag returns null at once.
        if (string.IsNullOrEmpty(adtag)) return null;
        // point is compared with ==, so only exactly TOP or exactly BOTTOM finds a banner.
        // BannerPoint.ALL or an unknown tag falls through and returns null.
        if(point == BannerPoint.TOP)
        {
            AdmobBanner banner = GetAdmobBanner(admob_tbanners, adtag);
            if (banner != null)
            {
                banner.Show();
                return banner.Self;
            }
        }else if(point == BannerPoint.BOTTOM)
        {
            AdmobBanner banner = GetAdmobBanner(admob_bbanners, adtag);
            if (banner != null)
            {
                banner.Show();
                return banner.Self;
            }
        }

        return null;
    }

    AdmobBanner GetAdmobBanner(Dictionary<string, AdmobBanner> banners, string calltag)
    {
        // FirstOrDefault on a KeyValuePair gives a default pair with a null Value when no key
        // matches, which the null check below detects.
        KeyValuePair<string, AdmobBanner> data = banners.Where(element => element.Key == calltag).FirstOrDefault();
        if(data.Value != null)
        {
            return data.Value;
        }

        return null;
    }

    /// <summary>
    /// バナーの非表示をtag名から行います
    /// AdmobBannerHide
    /// </summary>
    /// <param name="tag"></param>
    public void AdmobBannerHide(string tag = "")
    {
        // Hides in both slots by exact tag, or everything for an empty tag.
        foreach (var banner in admob_tbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
        foreach (var banner in admob_bbanners) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
    }

    /// <summary>
    /// レクタングルの表示処理
    /// AdmobRectangleShow
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void AdmobRectangleShow(string tag = "")
    {
        // Shows Admob rectangles by exact tag, or all of them for an empty tag.
        foreach (var banner in admob_rectans) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Show();
    }

    /// <summary>
    /// レクタングルの非表示処理
    /// AdmobRectangleHide
    /// </summary>
    /// <param name="tag">タグ名.</param>
    public void AdmobRectangleHide(string tag = "")
    {
        foreach (var banner in admob_rectans) if (banner.Key == tag || string.IsNullOrEmpty(tag)) banner.Value.Hide();
    }

    #endregion

    #endregion

    #region FIVERECT

    /// <summary>
    /// Fiveレクタン初期化処理
    /// FiveRectanInit
    /// </summary>
    void FiveRectanInit() {
    }

    /// <summary>
    /// Fiveレクタン表示処理
    /// FiveRectanShow
    /// </summary>
    /// <param name="adtag">タグ名</param>
    public void FiveRectanShow(string adtag) {
        // Five rectangles are handled by AdInterstitial; nothing happens if that singleton has no
        // instance.
        if (Singleton<AdInterstitial>.Instance != null) {
            Singleton<AdInterstitial>.Instance.FiveRectanShow(adtag);
        }
    }

    /// <summary>
    /// Fiveレクタンを非表示処理
    /// FiveRectanHide
    /// </summary>
    public void FiveRectanHide() {
        // Hiding is forwarded without a tag.
        if (Singleton<AdInterstitial>.Instance != null) {
            Singleton<AdInterstitial>.Instance.FiveRectanHide();
        }
    }

    #endregion

    #region FULCT

    /// <summary>
    /// Fluct初期化処理
    /// FluctInit
    /// </summary>
    /// <param name="tag">tag</param>
    /// <param name="type">type</param>
    void FluctInit(string tag, string type) {
        // Fluct settings are read from the serialized AdSetting on every call rather than being
        // cached in ASPSettingLoad.
        AdFluctSettings adfluct = setting.GetFluctInfo;

        // type picks both the settings list and the target dictionary from "top", "bottom" or
        // "rectangle". Any other string loads nothing.
        if (type == "top") {
            FluctBannerLoad(tag, adfluct.上段バナー, flucttb);
        } else if (type == "bottom") {
            FluctBannerLoad(tag, adfluct.下段バナー, fluctbb);
        } else if (type == "rectangle") {
            FluctBannerLoad(tag, adfluct.レクタングル, fluctrect);
        }
    }

    /// <summary>
    /// Fluctのバナー読み込みを行います
    /// FluctBannerLoad
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="settings"></param>
    /// <param name="addlist"></param>
    void FluctBannerLoad(string tag, List<AdBanner> settings, Dictionary<string, BannerView> addlist) {
        // Only entries whose call tag equals tag are used, and only while the dictionary lacks
        // that tag. At most one view is added per tag even if the settings list it twice.
        for (int i = 0; i < settings.Count; i++) {
            if (settings[i].GetCallTag != tag || addlist.ContainsKey(tag)) continue;
            // Each view gets five event hooks before it is stored under tag.
            BannerView view = new BannerView();
            view.OnAdLoaded += FluctHandleAdLoaded;
            view.OnAdFailedToLoad += FluctHandleAdFailedToLoad;
            view.OnAdOpening += FluctHandleAdOpened;
            view.OnAdClosed += FluctHandleAdClosed;
            view.OnAdLeavingApplication += FluctHandleAdLeftApplication;
            addlist.Add(tag, view);
        }
        // Logs the dictionary size after the pass; the size is unchanged when nothing matched.
        Log("Fluct------->" + tag + " Load/" + addlist.Count);
    }

    #region EVENTS

    /// <summary>
    /// Fluct広告が読み込んだときに呼ばれます。
    /// HandleAdLoaded
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="args">イベント</param>
    void FluctHandleAdLoaded(object sender, System.EventArgs args) {
        Log("Fluct広告のロード完了");
        // Every Fluct slot reports "fluct", with no separate name for rectangles.
        if (OnBannerEvent != null) OnBannerEvent("fluct", BannerState.LOAD_COMPLETE);
    }

    /// <summary>
    /// Fluct広告が読み込みを失敗したときに呼ばれます
    /// FluctHandleAdFailedToLoad
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="args">イベント</param>
    void FluctHandleAdFailedToLoad(object sender, System.EventArgs args) {
        Log("Fluct広告のロード失敗");
        // A load failure is reported as FAILD.
        if (OnBannerEvent != null) OnBannerEvent("fluct", BannerState.FAILD);
    }

    /// <summary>
    /// 全画面広告を開こうとすると呼ばれます。
    /// FluctHandleAdOpened
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="args">イベント</param>
    void FluctHandleAdOpened(object sender, System.EventArgs args) {
        Log("Fluct広告がクリックされました");
        // Opening the full-screen ad is what counts as the click: it sets IsExclusion and reports
        // CLICK.
        AdInterstitial.IsExclusion = true;
        if (OnBannerEvent != null) OnBannerEvent("fluct", BannerState.CLICK);
    }


    /// <summary>
    /// ユーザーが全画面広告を閉じて、アプリに戻ると呼ばれます。
    /// FluctHandleAdClosed
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="args"></param>
    void FluctHandleAdClosed(object sender, System.EventArgs args) {
        Log("Fluct->アプリケーション戻ってきました");
        // Returning to the app is reported as CLOSE.
        if (OnBannerEvent != null) OnBannerEvent("fluct", BannerState.CLOSE);
    }

    /// <summary>
    /// これらのアプリケーション動作を一時停止しているバック、
    /// 広告エンドユーザー是が残されているときに呼ばれます。
    /// 広告が右のクリックによって誘発された場合、AdListenerみたいHandleAdOpenedメソッドの前に、このメソッドを呼び出します。
    /// 前に(AdListener.ontouch.ホーム.ボタンのようにシステムインテントへのリンクは)
    /// FluctHandleAdLeftApplication
    /// </summary>
    /// <param name="sender">送り主</param>
    /// <param name="args">イベント</param>
    void FluctHandleAdLeftApplication(object sender, System.EventArgs args) {
        // Leaving the application is only logged.
        Log("Fluct->アプリケーションを中断しました");
    }

    #endregion

    #region TOPBOTTOM

    /// <summary>
    /// Fluct上段バナー/下段バナーの表示/非表示切り替え処理を行います
    /// FluctBannerShow
    /// </summary>
    /// <param name="point">ポイント</param>
    /// <param name="tag">タグ</param>
    public void FluctBannerShow(BannerPoint point, string tag) {
        // point is tested with HasFlag, so a point carrying both TOP and BOTTOM handles both slots
        // in one call.
        if (point.HasFlag(BannerPoint.TOP)) {
            FluctBannerSwtich(tag, "top", flucttb, true);
        }

        if (point.HasFlag(BannerPoint.BOTTOM)) {
            FluctBannerSwtich(tag, "bottom", fluctbb, true);
        }
    }

    /// <summary>
    /// Fluct上段バナー、下段バナーの切り替え処理があります
    /// FluctBannerSwtich
    /// </summary>
    /// <param name="tag">tag</param>
    /// <param name="type">type</param>
    /// <param name="addlist">追加リスト</param>
    void FluctBannerSwtich(string tag, string type, Dictionary<string, BannerView> addlist, bool isshow) {
        // A non-null type lets a show create the view for a tag it has not seen, while hide calls
        // pass null and touch only existing views. Example: the first FluctRectangleShow("r1")
        // loads r1 into fluctrect and then shows it; FluctRectangleHide("r2") before any show does
        // nothing.
        if (type != null && !addlist.ContainsKey(tag)) {
            FluctInit(tag, type);
        }

        foreach (var banner in addlist) {
            // A non-empty tag matches only its exact key; an empty tag shows or hides every stored
            // view in the dictionary.
            if (banner.Key != tag && !string.IsNullOrEmpty(tag)) continue;
            if (isshow) {
                banner.Value.Show();
            } else {
                banner.Value.Hide();
            }
        }
    }

    #endregion

    #region TOPBOTTOMHIDE

    void FluctBannerSwtich(string tag, Dictionary<string, BannerView> addlist, bool isshow) {
        // Passes null as the type, which turns off the lazy load.
        FluctBannerSwtich(tag, null, addlist, isshow);
    }


    /// <summary>
    /// Fluctレクタングル広告の表示処理を行います
    /// FluctRectangleShow
    /// </summary>
    /// <param name="tag">タグ</param>
    public void FluctRectangleShow(string tag) {
        // Rectangles load lazily through the "rectangle" branch of FluctInit.
        FluctBannerSwtich(tag, "rectangle", fluctrect, true);
    }

    #endregion

    #region TOPBOTTOMHIDE

    public void FluctBannerHide(BannerPoint point, string tag) {
        if (point.HasFlag(BannerPoint.TOP)) {
            // Hide tests point with HasFlag, as FluctBannerShow does.
            FluctBannerSwtich(tag, flucttb, false);
        }

        if (point.HasFlag(BannerPoint.BOTTOM)) {
            FluctBannerSwtich(tag, fluctbb, false);
        }
    }

    /// <summary>
    /// Fluctレクタングル広告の非表示処理
    /// FluctRectangleHide
    /// </summary>
    /// <param name="tag">タグ</param>
    public void FluctRectangleHide(string tag) {
        // Hides only rectangle views that were already loaded.
        FluctBannerSwtich(tag, fluctrect, false);
    }

    #endregion

    #region DESTROY

    /// <summary>
    /// Fluct広告要素破棄処理
    /// FluctDestroy
    /// </summary>
    void FluctDestroy() {
        // Each view in the three dictionaries gets its own Destroy call, then the dictionary is
        // emptied so a later show builds fresh views.
        foreach (Dictionary<string, BannerView> views in new[] { flucttb, fluctbb, fluctrect }) {
            foreach (BannerView view in views.Values) view.Destroy();
            views.Clear();
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// ログ出力
    /// Log
    /// </summary>
    public static void Log(object message)
    {
        // Static so callers can log without an instance; all output goes through AdDebug.
        AdDebug.Log(message);
    }

    void LogError(object message)
    {
        // An instance wrapper that sends errors to AdDebug.
        AdDebug.LogError(message);
    }

    void LogWarning(object message)
    {
        // An instance wrapper used for the Nend failure warnings.
        AdDebug.LogWarning(message);
    }
}
