/*
 * Scrollable text panel whose content comes from a HintTextDL. Init loads the data for the active
 * scene. TextUpdate looks up the entry for a key and assigns it to Text. The Text setter resizes
 * the label, then either centers short text or pins long text to the top of the scroll view. With
 * dlflag set to OFF in the inspector, Init and TextUpdate both return at once.
 */
using EscapeSystem;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UI
{
    public class UIHintView : MonoBehaviour
    {
        /// <summary>
        /// ON has value 0 and is the default.
        /// </summary>
        private enum DLFlag
        {
            ON = 0,
            OFF,
        }

        [SerializeField]
        private DLFlag dlflag = DLFlag.ON;

        [SerializeField]
        private UIButton editor_button = null;

        [SerializeField]
        private GameObject body = null;

        [SerializeField]
        private UIScrollView scrollview = null;
        [SerializeField]
        private UIScrollBar scrollbar = null;
        [SerializeField]
        private UICenterOnChild center = null;


        [SerializeField]
        private UILabel textlabel = null;

        [SerializeField]
        private UILabel infolabel = null;

        [SerializeField]
        private HintTextDL hinttextdl;

        protected int stageid;

        //<key,text>
        protected Dictionary<string, string> datas = new Dictionary<string, string>();

        //----プロパティ----
        public bool IsActive
        {
            get
            {
                return body.activeSelf;
            }

            // Visibility is applied to the body and also set directly on the label and scroll view
            // objects.
            set
            {
                body.SetActive(value);
                this.textlabel.gameObject.SetActive(value);
                this.scrollview.gameObject.SetActive(value);
            }
        }

        public bool IsEditorButton
        {
            get
            {
                return editor_button.isEnabled;
            }

            set
            {
                editor_button.isEnabled = value;
            }
        }

        public string Text
        {
            get
            {
                return textlabel.text;
            }
            set
            {
                textlabel.text = value;
                // ResizeHeight makes the label height follow the text, which the height comparison
                // below relies on.
                textlabel.overflowMethod = UILabel.Overflow.ResizeHeight;

                textlabel.ResizeCollider();

                //ラベルの高さとタテビューの高さを比較
                if (scrollview.panel.GetViewSize().y > textlabel.height)
                {
                    // The label is shorter than the view, for example a label 250 high in a view
                    // 400 high, so the content is centered and re-centered on its child.
                    center.enabled = true;
                    scrollview.contentPivot = UIWidget.Pivot.Center;
                    scrollview.ResetPosition();
                    center.Recenter();
                }
                else
                {
                    // The label is as tall as the view or taller, for example 600 in a 400 view,
                    // so centering is turned off and the text scrolls from the top. Equal heights
                    // also land here.
                    center.enabled = false;
                    scrollview.contentPivot = UIWidget.Pivot.Top;
                    scrollview.ResetPosition();
                }
            }
        }

        public string InfoLabel
        {
            get
            {
                // Returns "None" when no info label is assigned; in that case the setter ignores
                // the value.
                return infolabel != null ? infolabel.text : "None";
            }

            set
            {
                if (infolabel != null)
                {
                    infolabel.text = value;
                }
            }
        }

        //----メソッド----
        /// <summary>
        /// 初期処理
        /// </summary>
        public void Init(params string[] paths)
        {
            // OFF skips every step, including hiding the body and the editor button.
            if (dlflag == DLFlag.OFF)
                return;

            stageid = SceneMerge.GetActiveSceneID();

            IsActive = false;
            if (editor_button != null)
            {
                editor_button.gameObject.SetActive(false);
            }

            hinttextdl.Init(SceneMerge.GetActiveSceneID(),paths.ToArray());
        }

        /// <summary>
        /// 文章の更新
        /// </summary>
        /// <param name="key">データのキー</param>
        public void TextUpdate(string key)
        {
            if (dlflag == DLFlag.OFF)
                return;

            Debug.Log("key-------------->" + key);
            // Each update goes through the Text setter, so the layout is redone for the new text.
            Text = hinttextdl.GetData(key);
        }
    }
}
