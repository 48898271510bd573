using System;
using System.Collections;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Stage clear screen. EventStart runs the OnShow handlers one after another, each until it
    /// calls the action it is given, then saves the clear and shows the screen.
    /// </summary>
    public class UIStageClear : BodyBase
    {
        public delegate IEnumerator ShowEvent(Action next);

        public event ShowEvent OnShow = null;

        private float fadetime = 0.0f;

        private Action fadefinish = null;

        private bool istap = false;

        public void FadeInit(float time, Action onfinish)
        {
            fadetime = time;
            fadefinish = onfinish;
        }

        /// <summary>
        /// The screen turns white, the finish callback runs under the cover, and the cover opens.
        /// </summary>
        public void FadeStart()
        {
            CameraFade.Trans(fadetime, 0.0f, Color.white, fadefinish);
        }

        public void EventStart()
        {
            StartCoroutine(IEventStart());
        }

        private IEnumerator IEventStart()
        {
            if (OnShow != null)
            {
                // Each handler is a coroutine of its own, so the invocation list is walked rather
                // than invoking the event once.
                foreach (ShowEvent handler in OnShow.GetInvocationList())
                {
                    bool isnext = false;
                    StartCoroutine(handler(() => isnext = true));
                    yield return new WaitUntil(() => isnext);
                }
            }

            // Stage select reads these: this stage shows as cleared and the next one opens.
            int stageid = SceneMerge.GetActiveSceneID();
            PlayerPrefs.SetInt(PublicMethod.StringBuild("stage", stageid, "_clear"), 1);
            PlayerPrefs.SetInt(PublicMethod.StringBuild("stage", stageid + 1, "_release"), 1);

            IsActive = true;
        }

        public void OnHome()
        {
            if (CameraFade.IsActive || istap) return;
            istap = true;
            StartCoroutine(OnButton("Home"));
        }

        public void OnSelect()
        {
            if (CameraFade.IsActive || istap) return;
            istap = true;
            StartCoroutine(OnButton("Select"));
        }

        public void OnMail()
        {
            AudioController.Play("btn");

            string address = "support@studio.example";

            string subject = PublicMethod.StringBuild("android", " ", "1.0.0", " ", "June Bride", "：不具合報告");
            subject = PublicMethod.StringBuild(PublicMethod.MyEscapeURL(subject));

            string mailto = PublicMethod.StringBuild("mailto:", address, "?subject=", subject);

            Application.OpenURL(mailto);
        }

        private IEnumerator OnButton(string scenename)
        {
            AudioController.StopMusic(0.5f);
            AudioObject audio = AudioController.Play("btn");
            yield return new WaitForSeconds(audio != null ? audio.clipLength : 0.0f);

            CameraFade.IsFadeLock = true;
            yield return CameraFade.Trans(0.5f, scenename);
        }
    }
}
