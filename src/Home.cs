#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8
using UnityEngine.Advertisements;
#endif
#if UNITY_WEBGL && !UNITY_EDITOR
using Network;
#endif

using UnityEngine;
using System.Collections;
using System.Linq.Expressions;
using _EscapeGames;
using UI;

public class Home : MonoBehaviour
{
    [SerializeField]
    private ActPackage actpackage = null;

    [SerializeField]
    private AdEscapeBaner escape = null;

    [SerializeField]
    private GameObject dialog = null;

    [SerializeField]
    private UIHome uihome = null;

    private bool istap = false;

    private bool ispackage = false;

    private bool isotherescape = false;


    private IEnumerator Start()
    {
        uihome.OnStartEvent += OnGameStart;
        uihome.OnMailEvent += OnMail;
        uihome.OnPolicyEvent += OpenPolicy;

        yield return (CoroutineCommon.Start(LoadXmlUtility.ILoad(true)));

        if(Singleton<AdInterstitial>.Instance != null)
        {
            Singleton<AdInterstitial>.Instance.Init();
        }

        escape.Init();

        ispackage = actpackage.EnableDisplay();

        yield return CoroutineCommon.Wait(1.0f);

        AudioController.PlayMusic("op_end");

        CameraFade.IsFadeLock = false;
        yield return new WaitWhile(() => CameraFade.IsActive);

        if (!BlackBord.GetBool("bganima_finish", false))
        {
            ActpackageShow();
        }
        else
        {
            AdShow();
            TitleShow();
        }
    }
    
    public void ActpackageShow()
    {
        if(ispackage)
        {
            actpackage.OnUniWebComplete = (success) => 
            {
                if(!success)
                {
                    AdShow();
                    TitleShow();
                }
            };
            actpackage.LoadUniWebView();
        }
        else
        {
            TitleShow();
        }
    }

    private void AdShow()
    {
        if (Act.ActData.GetString("adenable") == "adon")
        {
            return;
        }

        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }
    }

    private void TitleShow()
    {
        escape.Show();
    }

    public void OnActPackageClose()
    {
        AudioController.Play("btn_close");
        actpackage.Close();
        TitleShow();
    }

    public void OnGameStart()
    {
        if (CameraFade.IsActive || istap || isotherescape) return;
        istap = true;

        if (PlayerPrefs.GetInt("gameplay") == 0)
        {
            PlayerPrefs.SetInt("gameplay", 1);
            StartCoroutine(IOnButton("Stage01", true));
        }
        else
        {
            StartCoroutine(IOnButton("Select", true));
        }
    }

    public void OnDialogYes()
    {
        StartCoroutine(IOnButton("Stage01", true));
    }

    public void OnDialogNo()
    {
        CharaSwitch.Change();
        StartCoroutine(IOnButton("Stage01", true));
    }

    public void OnStageSelect()
    {
        if (CameraFade.IsActive || istap || isotherescape) return;
        istap = true;
        StartCoroutine(IOnButton("Select", false));
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            isotherescape = false;
        }
    }

    public void OnOtherEscape()
    {
        isotherescape = true;

        string url = string.Empty;
        url = "https://other-escape.example/";

		Application.OpenURL(url);
    }

    private IEnumerator IOnButton(string scenename, bool isstart = false)
    {
        if (Singleton<AdManager>.Instance != null)
        {
            if (AdManager.IsAd)
            {
                escape.Hide();
            }
            else
            {
                Singleton<AdManager>.Instance.BannerHide(string.Empty);
            }
        }

        if (SingletonMonoBehaviour<AudioController>.Instance != null)
        {
            AudioController.StopMusic(0.1f);
        }

        AudioObject audio = AudioController.Play(isstart ? "bell" : "btn");
        yield return new WaitForSeconds(audio == null ? 0.2f : audio.clipLength);
        CameraFade.IsFadeLock = true;

        yield return CameraFade.Trans(0.5f, scenename);
    }

    public void OnMail()
    {
        if (CameraFade.IsActive || istap) return;
        AudioController.Play("btn");

        string address = "support@studio.example";

        string subject = PublicMethod.StringBuild("android", " ", "1.0.0", " ", "June Bride", "：不具合報告");
        subject = PublicMethod.StringBuild(PublicMethod.MyEscapeURL(subject));

        string body = PublicMethod.StringBuild("mailto:", address, "?subject=", subject);

        Application.OpenURL(body);
    }

    public void OnContinue()
    {
        StartCoroutine(IOnButton("Stage01", false));
    }

    public void OpenPolicy()
    {
        Application.OpenURL("https://studio.example/api/template/escape/privacypolicy.html");
    }
}
