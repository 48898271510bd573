/*
 * Hint panel that shows a hint page and, once unlocked, an answer page. Init starts the IDataDL
 * download and subscribes to the interstitial movie event. OnHint and OnMovieDialog retry the
 * download and return while the data is missing. An answer already unlocked in Session opens
 * directly. Otherwise a dialog offers a movie ad, and the movie's FINISH event leads through
 * MovieFinish to AnswerShow, which records the unlock. Show and Close switch the ad placements and
 * pause or resume the music.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIHint : MonoBehaviour,IUIObject
    {
        //ページの説明をまとめた子クラス
        [Serializable]
        public class Sakura
        {
            [SerializeField]
            private GameObject hintobj = null; //ページ
            [SerializeField]
            private GameObject answerobj = null;

            [SerializeField]
            private GameObject dialog = null;
            public GameObject dialog_bgcoll = null; //バックにある背景のコライダー
            public TweenPosition dialogframe = null; //ダイアログのフレーム、ここからボタンとかのフラグをたてる
            public List<GameObject> dialog_buttons = null; //ダイアログのボタン群
            public GameObject dialogclose_button = null; //全画面広告が表示されなかったときの"せめて"もの救済ボタン

            public UILabel infolabel = null; //ダイアログのラベル

            public UILabel hinttext = null; //ヒントテキスト
            public UIScrollView scrollview = null; //ヒントテキストのスクロールビュー
            public UILabel answertext = null; //回答テキスト

            /// <summary>
            /// Toggled by DialogTweenFinish. False means the next tween finish is the opening
            /// (forward) play; true means it is the closing (reverse) play.
            /// </summary>
            public bool isdialogframe = false;

            public bool isad { get; set; }
            /// <summary>
            /// Set by OnMovieDialog when no movie is available. It decides whether
            /// DialogTweenFinish shows the choice buttons or only the close button.
            /// </summary>
            public bool iserr = false;
            public string answertag { get; set; }

            /// <summary>
            /// ページの状態
            /// </summary>
            public bool IsHintActive
            {
                get
                {
                    return hintobj.activeSelf;
                }
                set
                {
                    hintobj.SetActive(value);
                }
            }

            public bool IsDialogActive
            {
                get
                {
                    return dialog.activeSelf;
                }
                set
                {
                    dialog.SetActive(value);
                }
            }

            public bool IsAnswerActive
            {
                get
                {
                    return answerobj.activeSelf;
                }
                set
                {
                    answerobj.SetActive(value);
                }
            }

            /// <summary>
            /// ダイアログのボタンの状態
            /// </summary>
            /// <param name="isactive"></param>
            public void DialogButtonActive(bool isactive)
            {
                for (int i = 0; i < dialog_buttons.Count; i++)
                {
                    dialog_buttons[i].SetActive(isactive);
                }
            }

        } //..class Sakura

        [SerializeField]
        private GameObject body = null; //UI全体の親

        [SerializeField]
        private EscapeSystem.HintTextDL hintdl = null;

        [SerializeField]
        private string[] paths = null;

        [SerializeField]
        private Sakura sakura = null;

        public event Action OnShow = null;
        public event Action OnClose = null;

        /// <summary>
        /// Becomes true once IDataDL has finished. While it is false, OnHint and OnMovieDialog
        /// restart the download and return early.
        /// </summary>
        private bool isdlfinish = false;

        private int stageindex = 0;

        /// <summary>
        /// Guards IDataDL, so a call made while a download is running only yields once and does
        /// nothing else.
        /// </summary>
        private bool isslstart = false;

        private string infotext = null;

        //機能部分
        public bool IsActive
        {
            get { return body.activeSelf; }
            set { body.SetActive(value); }
        }

        /// <summary>
        /// Removes the handler from the static movie event so the event stops calling into this
        /// destroyed component, then releases the movie.
        /// </summary>
        void OnDestroy()
        {
            AdInterstitial.OnMovieEvent -= OnMovie;

            if (Singleton<AdInterstitial>.Instance != null)
                Singleton<AdInterstitial>.Instance.MovieDispose();
        }

        public void Init(BaseGameManager _manager)
        {
            if (IsActive)
                IsActive = false;

            // Built from the active scene ID with the answer_ prefix. OnHint builds the same tag
            // again.
            sakura.answertag = SceneMerge.GetActiveSceneID("answer_", "d2");
            // Keeps the label's original text so OnMovieDialog can restore it after a retry
            // message has replaced it.
            this.infotext = sakura.infolabel.text;
            this.stageindex = SceneMerge.GetActiveSceneID();

            // The download starts here. The panel can be opened before it finishes, which the
            // isdlfinish checks handle.
            CoroutineCommon.Start(IDataDL());

            sakura.DialogButtonActive(false);
            // If the dialog was left active in the scene, it is hidden and the background collider
            // is enabled.
            if (sakura.IsDialogActive)
            {
                sakura.IsDialogActive = false;
                sakura.dialog_bgcoll.SetActive(true);
            }

            //動画のイベントをまとめる
            AdInterstitial.OnMovieEvent += OnMovie;
        }

        /// <summary>
        /// Only the FINISH state leads to the answer. Other states, the movie type and the log are
        /// ignored.
        /// </summary>
        void OnMovie(string movietype, Ad.Extension.MovieState state, string log)
        {
            if (state == Ad.Extension.MovieState.FINISH)
            {
                MovieFinish();
            }
        }

        /// <summary>
        /// Waits for hintdl.Init(paths), then fills the hint label with the entry for this scene's
        /// hint_ tag and the answer label with the entry for answertag. The answer page stays
        /// hidden until it is unlocked.
        /// </summary>
        IEnumerator IDataDL()
        {
            if (!isslstart)
            {
                isslstart = true;
                yield return hintdl.Init(paths);
                isslstart = false;
                this.isdlfinish = true;
                string datatag = SceneMerge.GetActiveSceneID("hint_", "d2");
                sakura.hinttext.UpdateAnchors();
                sakura.hinttext.text = hintdl.GetData(datatag);
                sakura.answertext.text = hintdl.GetData(sakura.answertag);
                sakura.IsAnswerActive = false;
            }

            yield return null;
        }

        /// <summary>
        /// HINTテキストページを作る
        /// </summary>
        public void OnHint(int index)
        {
            // A tap made before the data arrives only retries the download, so the user must tap
            // again after it finishes.
            if (!isdlfinish)
            {
                CoroutineCommon.Start(IDataDL());
                return;
            }

            AudioController.Play("btn");

            string _tag = SceneMerge.GetActiveSceneID("answer_", "d2");
            // The answer opens only if this stage's answer was already unlocked in Session;
            // otherwise the tap has no visible effect.
            if (Session.GetBool(_tag))
            {
                sakura.answertag = _tag;
                AnswerShow();
            }
            else
            {
            }
        }

        //動画ダイアログを出す
        public void OnMovieDialog()
        {
            if (!isdlfinish)
            {
                CoroutineCommon.Start(IDataDL());
                return;
            }

            AudioController.Play("btn");
            // An answer that is already unlocked skips the ad dialog.
            if (Session.GetBool(sakura.answertag))
            {
                AnswerShow();
                return;
            }
            else
            {

                // With no movie available the dialog still opens, but it shows a retry message,
                // and iserr makes DialogTweenFinish offer only the close button.
                if (!AdInterstitial.IsMovie)
                {
                    sakura.iserr = true;
                    sakura.infolabel.text = "しばらく時間をおいて\n再度このページをお開き下さい。";
                }
                else
                {
                    sakura.iserr = false;
                    sakura.infolabel.text = infotext;
                    // The fallback close button is hidden because the choice buttons will be shown
                    // instead.
                    sakura.dialogclose_button.SetActive(false);
                }

                sakura.IsDialogActive = true;
                sakura.dialogframe.PlayForward();
            }
        }

        /// <summary>
        /// Runs at the end of each dialog frame tween. For example, OnMovieDialog plays forward,
        /// isdialogframe goes from false to true and the buttons appear. OnMovieNo then plays in
        /// reverse, and the next finish sees true, resets it and hides the dialog.
        /// </summary>
        public void DialogTweenFinish()
        {
            if (!sakura.isdialogframe)
            {
                sakura.isdialogframe = true;

                if (!sakura.iserr)
                {
                    sakura.DialogButtonActive(true);
                }
                else
                {
                    sakura.dialogclose_button.SetActive(true);
                }
            }
            else
            {
                sakura.isdialogframe = false;
                sakura.IsDialogActive = false;
            }

        }

        /// <summary>
        /// そのステージのAnswer画面を出す
        /// </summary>
        void AnswerShow()
        {
            // Records the unlock under answertag, so later OnHint and OnMovieDialog calls open the
            // answer directly.
            Session.SetBool(sakura.answertag, true);
            sakura.IsHintActive = false;
            sakura.IsAnswerActive = true;
            // ResizeHeight lets the answer label grow to fit its text before the scroll view is
            // reset to its start.
            sakura.answertext.overflowMethod = UILabel.Overflow.ResizeHeight;
            sakura.scrollview.ResetPosition();

        }

        //アンサー画面を閉じる
        public void OnAnswerClose()
        {
            AudioController.Play("btn_close");
            sakura.IsAnswerActive = false;
            sakura.IsHintActive = true;
        }

        //はいボタン
        public void OnMovieYes()
        {
            // The buttons are hidden before the movie is requested. The dialog stays open until
            // MovieFinish closes it.
            sakura.DialogButtonActive(false);
            AudioController.Play("btn");

            if (Singleton<AdInterstitial>.Instance != null)
                Singleton<AdInterstitial>.Instance.MovieShow();
        }
        //いいえボタン
        public void OnMovieNo()
        {
            sakura.DialogButtonActive(false);
            AudioController.Play("btn_close");
            // Playing the frame tween in reverse makes the next DialogTweenFinish see
            // isdialogframe as true and close the dialog.
            sakura.dialogframe.PlayReverse();
        }

        //動画広告が再生完了したとき
        void MovieFinish()
        {
            // Reached from OnMovie when the ad movie reports FINISH.
            sakura.IsDialogActive = false;
            AnswerShow();
        }

        /// <summary>
        /// The AdManager calls are made only if that singleton exists. Close undoes each step of
        /// Show.
        /// </summary>
        public void Show()
        {
            AudioController.Play("btn");
            IsActive = true;

            if (this.OnShow != null)
                this.OnShow();

            if(Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.BannerHide();
                Singleton<AdManager>.Instance.RectangleShow("上レクタングル");
            }
            AudioController.PauseMusic();
        }
        public void Close()
        {
            AudioController.Play("btn_close");
            IsActive = false;

            if (this.OnClose != null)
                this.OnClose();

            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.RectangleHide();
                Singleton<AdManager>.Instance.BannerShow("上段バナー");
                Singleton<AdManager>.Instance.BannerShow("下段バナー");
            }

            AudioController.UnpauseMusic();
        }
    }
}
