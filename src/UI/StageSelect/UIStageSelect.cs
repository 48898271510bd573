/*
 * Builds and runs the stage select screen. Awake makes sure stage 1 is unlocked. Start plays
 * music, builds one entry per label through Init, runs the screen fade and may show an
 * interstitial ad. A tap on an unlocked entry, or on Home, loads a scene through IOnButton.
 * IOnButton sets CameraFade.IsFadeLock, the same flag Start checks, and clears, to skip its own
 * fade.
 */
using UnityEngine;
using System.Collections;

using Malee;

using StageExtension;

namespace UI.StageSelect
{
    public class UIStageSelect : MonoBehaviour
    {
        /// <summary>
        /// Set on the first accepted tap and never cleared here, so later taps on this screen are
        /// ignored while the scene changes.
        /// </summary>
        bool istap = false;

        [SerializeField]
        UIStageLevel baselevel;
        [SerializeField, Reorderable]
        StringList labels;

        void Awake()
        {
            if (!PlayerPrefs.HasKey("stage1_release"))
            {
                PlayerPrefs.SetInt("stage1_release", 1);
            }
        }

        IEnumerator Start()
        {
            AudioController.PlayMusic("op_end");

            if (!CameraFade.IsActive)
            {
                CameraFade.SetCameraActive(true);
            }
            yield return StartCoroutine(Init());

            if (!CameraFade.IsFadeLock)
            {
                yield return CameraFade.Start(CameraFade.Mode.Out, 0.5f);
            }
            else { CameraFade.IsFadeLock = false; }

            if (Singleton<AdInterstitial>.Instance != null)
            {
                // Random.Range with ints returns 0 to 99. A showrate of 30 therefore shows the ad
                // on about 30 of 100 visits, 0 never shows it and 100 always does.
                if (UnityEngine.Random.Range(0, 100) < Act.ActData.GetInt("stselect_showrate"))
                {
                    Singleton<AdInterstitial>.Instance.StageSelectAdShow();
                }
            }
        }

        /// <summary>
        /// The first label reuses the base entry, and each further label clones it under the same
        /// parent. Unlock and clear state come from the PlayerPrefs keys stage{n}_release and
        /// stage{n}_clear, with n = i + 1. A clear mark is only shown on unlocked entries. One
        /// frame passes per entry, then the grid is laid out.
        /// </summary>
        IEnumerator Init()
        {
            Color fontcolor = Color.white;
            ColorUtility.TryParseHtmlString("#4C2D1E", out fontcolor);

            var grid = baselevel.Parent.GetComponent<UIGrid>();
            for (int i = 0; i < labels.Length; i++)
            {
                UIStageLevel newlevel = null;
                if (i == 0)
                {
                    newlevel = baselevel.GetComponent<UIStageLevel>();
                }
                else
                {
                    newlevel = NGUITools.AddChild(baselevel.Parent, baselevel.gameObject).GetComponent<UIStageLevel>();
                }
                newlevel.Index = i + 1;
                newlevel.OnButtonClick += OnButtonTap;

                string releasetag = PublicMethod.StringBuild("stage", i + 1, "_release");
                bool isrelease = PlayerPrefs.GetInt(releasetag, 0) == 1;
                newlevel.SetRelease(isrelease, labels[i]);

                if (newlevel.IsRelease)
                {
                    newlevel.Selection = labels[i];
                    string clearkey = PublicMethod.StringBuild("stage", i + 1, "_clear");
                    newlevel.IsClear = PlayerPrefs.GetInt(clearkey, 0) == 1;
                }
                else
                {
                    newlevel.IsClear = false;
                }

                grid.AddChild(newlevel.Cache);
                yield return null;
            }
            if (grid != null)
            {
                grid.Reposition();
            }
            yield return null;
        }


        public void OnStage(int index)
        {
        }

        public void OnHome()
        {
            if (CameraFade.IsActive || istap)
                return;

            StartCoroutine(IOnButton("Home"));
        }

        public void OnButtonTap(int value)
        {
            if (CameraFade.IsActive || istap)
                return;

            // Example: value 3 gives "Stage03". A name SceneMerge does not treat as a stage sends
            // the player Home instead.
            string savetag = PublicMethod.StringBuild("Stage", value.ToString("d2"));
            savetag = SceneMerge.IsStage(savetag) ? savetag : "Home";
            StartCoroutine(IOnButton(savetag));
        }

        IEnumerator IOnButton(string scenename)
        {
            AudioController.StopMusic(0.5f);
            istap = true;
            AudioObject audio = AudioController.Play("btn_move");

            // Waits for the move sound to end, or 0.5 s when there is no clip, before the 1 s fade
            // to the next scene.
            yield return CoroutineCommon.Wait(audio != null ? audio.clipLength : 0.5f);

            CameraFade.IsFadeLock = true;
            yield return CameraFade.Trans(1f, scenename);
        }
    }
}
