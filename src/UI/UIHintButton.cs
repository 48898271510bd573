/*
 * Slider button that opens and closes a hint view. Each OnHintSlider call flips the open state and
 * moves the slider tween, the lamp color and the view's visibility together. If the view opens
 * while the manager's text window is visible, the window is hidden and remembered; closing the
 * view restores it and hides the bottom toolbar. OnAnswer swaps the label pair and changes the
 * shown text from the hint key to the answer key, and later toggles keep showing the answer. Init
 * must run first so that manager and both tags are set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIHintButton : MonoBehaviour, IUIObject
    {
        [SerializeField]
        private TweenPosition sliderbutton = null;

        [SerializeField]
        private UI2DSprite hintlamp = null;

        [SerializeField]
        private UIHintView hintview = null;

        [SerializeField]
        private List<string> dltextpaths = null;

        [SerializeField]
        private List<GameObject> hintlabels = null;

        private BaseGameManager manager = null;

        private System.Action buttonevent = null;

        /// <summary>
        /// Current open state of the slider. Every OnHintSlider call flips it.
        /// </summary>
        private bool isswitch = false;

        /// <summary>
        /// Records that opening the hint hid the text window, so the window is restored on close
        /// only in that case.
        /// </summary>
        private bool istextwindow = false;

        //ボタン用の文章を取得
        private string hinttag;
        private string answertag;

        private int stageid = 1; //ステージNo

        public bool IsAnswewr { get; private set; }

        public bool IsActive
        {
            get
            {
                return hintview.IsActive;
            }

            set 
            {
                hintview.IsActive = value;
            }
        }

        public void SetButtonEvent(System.Action callbak)
        {
            buttonevent = callbak;
        }

        public void Init(BaseGameManager _manager)
        {
            this.manager = _manager;
            this.stageid = SceneMerge.GetActiveSceneID();

            // Keys later passed to hintview.TextUpdate.
            hinttag = PublicMethod.StringBuild("hint");
            answertag = PublicMethod.StringBuild("answer");

            if (hintview != null)
            {
                hintview.Init(dltextpaths.ToArray());
            }

        }



        public void OnHintSlider()
        {
            this.isswitch = !isswitch;
            sliderbutton.Play(isswitch);
            // The lamp is white when open and gray when closed.
            this.hintlamp.color = isswitch == true ? Color.white : Color.gray;
            IsActive = isswitch;

            //ヒントのテキストを更新させる
            this.hintview.TextUpdate(IsAnswewr == false ? hinttag : answertag);

            // The registered button callback runs on every toggle, whether the view opens or
            // closes.
            if (this.buttonevent != null)
                this.buttonevent();

            if (IsActive) //もしactiveなら
            {
                //テキストウインドウが出ているかどうかチェック
                if (manager.GetTextWindow.IsActive)
                {
                    this.istextwindow = true; //テキストウインドウが表示してることをフラグに登録する
                    manager.GetTextWindow.IsActive = false;
                }
            }
            else
            {
                if (this.istextwindow)
                {
                    manager.GetTextWindow.IsActive = true;
                    manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, false);
                }

                this.istextwindow = false;
            }
        }

        /// <summary>
        /// スライドの位置移動したときに呼ばれる
        /// </summary>
        public void SliderTweenFinish()
        {

        }

        /// <summary>
        /// Closing just toggles again, so it assumes the slider is open at that moment.
        /// </summary>
        public void OnClose()
        {
            OnHintSlider();
        }

        public void OnAnswer()
        {
            IsAnswewr = true;

            // Needs at least two labels: index 0 is hidden and index 1 is shown.
            this.hintlabels[0].SetActive(false);
            this.hintlabels[1].SetActive(true);

            this.hintview.TextUpdate(answertag);

        }

        public void TextUpDate()
        {
        }
    }
}
