#if UNITY_WEBGL && !UNITY_EDITOR
using Network;
#endif

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using _EscapeGames;
using UI;
using Debug = UnityEngine.Debug;

public class Ending : MonoBehaviour
{
    [System.Serializable]
    public class FirstEventObj
    {
        public GameObject body;
        public UILabel label;
        public bool isskip = false;
        public GameObject machine;
        public GameObject arm;
    }

    [System.Serializable]
    public class Ed1Obj
    {
        public GameObject body;
        public Animation anima;
    }

    [SerializeField]
    private FirstEventObj firstevent = null;

    [SerializeField]
    private Ed1Obj ed1 = null;

    [SerializeField]
    private UIToolBar toolbar = null;

    [SerializeField]
    private UITextWindow textwindow = null;

    [SerializeField]
    private tk2dCamera viewcamera;

    [SerializeField]
    private List<GameObject> results;

    [SerializeField]
    private TweenAlpha credit = null;

    [SerializeField]
    private GameObject review = null;

    [SerializeField]
    private TweenAlpha gui = null;

    private EscapeSystem.TextDataAsset textdata;

    private bool istap = false;


    private IEnumerator Start()
    {
        #region アクションログ
        ActTransmission.PostData clearstage = new ActTransmission.PostData("clearstage", 8);
        StartCoroutine(ActTransmission.DataTransmission.LogToServer(clearstage));

        string cleartag = PublicMethod.StringBuild("stage8_clear");
        PlayerPrefs.SetInt(cleartag, 1);
        #endregion

        AudioController.StopMusic();
        AudioController.StopAll();

        CameraFade.SetCameraActive(true);
        toolbar.Init();
        textwindow.Init();
        textdata = textwindow.GetData;

        yield return null;
        if (CameraFade.IsFadeLock)
        {
            CameraFade.IsFadeLock = false;
            yield return new WaitWhile(() => CameraFade.IsActive);
        }
        else
        {
            yield return CameraFade.Start(CameraFade.Mode.Out, 1.0f);
        }

        yield return IFirstEventStart();
    }

    private IEnumerator IFirstEventStart()
    {
        #region 読み込みテキストをラベルへ
        EscapeSystem.TextDataAsset.TextData data = textdata.GetTextData(new string[] { "ED", "イベント開始" });

        StringBuilder temptext = new StringBuilder();
        for (int i = 0; i < data.dataobjs.Count; i++)
        {
            temptext.AppendLine(data.dataobjs[i].text).AppendLine();
        }
        #endregion

        yield return CoroutineCommon.Wait(1.0f);

        for (int i = 0; i < data.dataobjs.Count; i++)
        {
            string text = data.dataobjs[i].text;
            for (int j = 0; j < text.Length; j++)
            {
                firstevent.label.text = PublicMethod.StringBuild(firstevent.label.text, text[j].ToString());

                yield return CoroutineCommon.Wait(data.dataobjs[i].sendspeed);

                if (firstevent.isskip)
                {
                    break;
                }
            }

            firstevent.label.text = PublicMethod.StringBuild(firstevent.label.text, "\n\n");
            if (firstevent.isskip)
            {
                break;
            }

            yield return CoroutineCommon.Wait(1.0f);
        }

        firstevent.label.text = temptext.ToString();
        firstevent.label.text = firstevent.label.text.TrimEnd('\n').TrimEnd('\n');

        firstevent.isskip = false;
        yield return new WaitWhile(() => firstevent.isskip == false);

        firstevent.label.transform.parent.SetActive(false);

        yield return CoroutineCommon.Wait(0.5f);

        firstevent.machine.SetActive(true);

        yield return CoroutineCommon.Wait(1.0f);

        firstevent.arm.SetActive(true);
    }

    public void FirstEventSkip()
    {
        firstevent.isskip = true;
    }

    public void FirstEventEnd()
    {
        StartCoroutine(IFirstEventEnd());
    }

    private IEnumerator IFirstEventEnd()
    {
        yield return CameraFade.Trans(3.0f, 1.0f, Color.white, () =>
        {
            firstevent.body.SetActive(false);
            ed1.body.SetActive(true);
        });

        yield return CoroutineCommon.Wait(0.5f);
        ed1.anima.Play();
    }

    public void ED1End()
    {
        StartCoroutine(IED1End());
    }

    private IEnumerator IED1End()
    {
        yield return CoroutineCommon.Wait(2.0f);

        CameraFade.Trans(2.0f, 1.0f, 1.0f, Color.white, () =>
        {
            ed1.body.SetActive(false);

            for (int i = 0; i < results.Count; i++)
            {
                results[i].SetActive(true);
            }
        });

        float starttime = Time.realtimeSinceStartup;
        float diff = Time.realtimeSinceStartup - starttime;

        while (diff <= 4.0f)
        {
            viewcamera.ZoomFactor = Mathf.Lerp(1.0f, 1.3f, diff / 4.0f);

            yield return null;
            diff = Time.realtimeSinceStartup - starttime;
        }
        yield return null;
        yield return new WaitWhile(() => CameraFade.IsActive);

        yield return CoroutineCommon.Wait(3.0f);
        credit.PlayForward();
    }

    public void OnHome()
    {
        if (CameraFade.IsActive || istap) return;

        istap = true;

        StartCoroutine(IOnButton("Home", null));
    }

    public void OnReview()
    {
        review.SetActive(false);
        gui.PlayForward();

        if (SingletonMonoBehaviour<AudioController>.Instance != null)
        {
            AudioController.Play("btn");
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

    private IEnumerator IOnButton(string scenename, IEnumerator ienumerator = null)
    {
        AudioObject audio = AudioController.Play("btn");
        yield return new WaitForSeconds(audio == null ? 0.2f : audio.clipLength);

        CameraFade.IsFadeLock = true;
        yield return CameraFade.Trans(0.5f, scenename);
    }
}
