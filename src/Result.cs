#if UNITY_WEBGL && !UNITY_EDITOR
using Network;
#endif

using UnityEngine;
using System.Collections;


public class Result : MonoBehaviour
{
    [SerializeField]
    private TweenAlpha credit = null;

    [SerializeField]
    private GameObject review = null;

    [SerializeField]
    private TweenAlpha gui = null;

    private bool istap = false;

    private IEnumerator Start()
    {
        AudioController.PlayMusic("op_end");

        if (CameraFade.IsFadeLock)
        {
            CameraFade.IsFadeLock = false;
            yield return new WaitWhile(() => CameraFade.IsActive);
        }

        yield return CoroutineCommon.Wait(2.0f);
        credit.PlayForward();
    }

    public void OnReview()
    {
        if (SingletonMonoBehaviour<AudioController>.Instance != null)
        {
            AudioController.Play("item_up");
        }

        PlayerPrefs.SetInt("レビュー", 1);
        AdInterstitial.IsExclusion = true;

        Application.OpenURL(Act.ActData.GetString("reviewurl"));
    }

    public void OnNotReview()
    {
        review.SetActive(false);
        gui.PlayForward();
    }

    public void OnHome()
    {
        if (CameraFade.IsActive || istap) return;
        istap = true;
        StartCoroutine(OnButton("Home", null));
    }

    public void OnSelect()
    {
        if (CameraFade.IsActive || istap) return;
        istap = true;
        StartCoroutine(OnButton("Select", null));
    }

    public void OnMail()
    {
        AudioController.Play("btn");

        string address = "support@studio.example";

        string subject = PublicMethod.StringBuild("android", " ", "1.0.0", " ", "June Bride", "：不具合報告");
        subject = PublicMethod.StringBuild(PublicMethod.MyEscapeURL(subject));

        string body = PublicMethod.StringBuild("mailto:", address, "?subject=", subject);

        Application.OpenURL(body);
    }

    private IEnumerator OnButton(string scenename, IEnumerator ienumerator = null)
    {
        AudioController.StopMusic(0.5f);
        AudioObject audio = AudioController.Play("btn");
        yield return new WaitForSeconds(audio != null ? audio.clipLength : 0.0f);

        CameraFade.IsFadeLock = true;
        yield return CameraFade.Trans(0.5f, scenename);
    }
}
