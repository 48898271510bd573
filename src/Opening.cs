#if UNITY_WEBGL && !UNITY_EDITOR
using Network;
#endif

using UnityEngine;
using System.Collections;
using _EscapeGames;
using UI;

public class Opening : MonoBehaviour
{
    [System.Serializable]
    public class FirstEventObj
    {
        public UILabel label;
        public bool isskip = false;
    }

    [System.Serializable]
    public class Op1Obj
    {
        public GameObject body;
    }

    [System.Serializable]
    public class Op2Obj
    {
        public GameObject body;
        public TweenPosition bg;
    }

    [SerializeField]
    private FirstEventObj firstevent = null;

    [SerializeField]
    private Op1Obj op1 = null;

    [SerializeField]
    private Op2Obj op2 = null;

    [SerializeField]
    private UIToolBar toolbar = null;

    [SerializeField]
    private UITextWindow textwindow = null;

    private EscapeSystem.TextDataAsset textdata;


    private IEnumerator Start()
    {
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

        yield return CameraFade.Trans(1.0f, 0.5f, () =>
        {
            firstevent.label.parent.gameObject.SetActive(false);
            op1.body.SetActive(true);
        });

        yield return IOP1Start();
    }

    private IEnumerator IFirstEventStart()
    {
        yield return CoroutineCommon.Wait(1.0f);

        EscapeSystem.TextDataAsset.TextData data = textdata.GetTextData(new string[] { "OP", "イベント開始" });
        string alltext = string.Concat(data.dataobjs.ConvertAll(obj => obj.text));

        //ラベルへ
        for (int i = 0; i < data.dataobjs.Count; i++)
        {
            string text = data.dataobjs[i].text;
            for (int j = 0; j < text.Length; j++)
            {
                firstevent.label.text = PublicMethod.StringBuild(firstevent.label.text, text[j].ToString());

                yield return CoroutineCommon.Wait(data.dataobjs[i].sendspeed);

                if (firstevent.isskip)
                {
                    firstevent.label.text = alltext;
                    break;
                }
            }

            if (firstevent.isskip)
            {
                firstevent.label.text = alltext;
                break;
            }
        }

        firstevent.isskip = false;
        yield return new WaitWhile(() => firstevent.isskip == false);
    }

    public void FirstEventSkip()
    {
        firstevent.isskip = true;
    }

    private IEnumerator IOP1Start()
    {
        AudioObject audio = AudioController.Play("gone");
        float cliplength = audio != null ? audio.clipLength : 0.5f;
        yield return CoroutineCommon.Wait(cliplength);

        yield return textwindow.OnGameOutShow("OP", "OP1");

        yield return CameraFade.Trans(1.0f, 0.5f, () =>
        {
            op1.body.SetActive(false);
            op2.body.SetActive(true);
        });

        yield return CoroutineCommon.Wait(0.5f);

        yield return IOP2Start();
    }

    private IEnumerator IOP2Start()
    {
        yield return CoroutineCommon.Wait(0.5f);
        AudioController.Play("btn_move");
        yield return textwindow.OnGameOutShow("OP", "OP2");
        yield return CoroutineCommon.Wait(0.5f);

        op2.bg.PlayForward();
    }

    public void OP2End()
    {
        StartCoroutine(IOP3Start());
    }

    private IEnumerator IOP3Start()
    {
        yield return CoroutineCommon.Wait(0.5f);
        yield return textwindow.OnGameOutShow("OP", "OP3");
        yield return CoroutineCommon.Wait(0.5f);

        PlayerPrefs.SetInt("gameplay", 1);

        CameraFade.IsFadeLock = true;
        yield return CameraFade.Trans(1.0f, "Stage01");
    }
}
