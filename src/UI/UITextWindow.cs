using System.Collections;
using UnityEngine;
using UI;

namespace _EscapeGames
{
    /// <summary>
    /// Shows the lines of a (type, calltag) pair one after another, each typed out at its send
    /// speed. A tap finishes the line being typed, the next tap goes on, and a tap on the last line
    /// closes the window. In a stage the bottom toolbar is off while the window is up.
    /// </summary>
    public class UITextWindow : BodyBase, IUIObject
    {
        [SerializeField]
        private UILabel textlabel = null;

        [SerializeField]
        private EscapeSystem.TextDataAsset textdata = null;

        private BaseGameManager manager = null;

        private Coroutine play = null;

        private bool istap = false;

        public EscapeSystem.TextDataAsset GetData
        {
            get { return textdata; }
        }

        /// <summary>
        /// True from Show until the window closes, also while it is hidden.
        /// </summary>
        public bool IsShow { get; private set; }

        public void Init()
        {
            IsShow = false;
            IsActive = false;
        }

        public void Init(BaseGameManager _manager)
        {
            manager = _manager;
            Init();
        }

        /// <summary>
        /// Replaces whatever the window was showing.
        /// </summary>
        public void Show(string type, string calltag)
        {
            if (play != null)
            {
                StopCoroutine(play);
            }

            EscapeSystem.TextDataAsset.TextData data = textdata.GetTextData(new string[] { type, calltag });
            IsShow = true;
            IsActive = true;
            if (manager != null)
            {
                manager.GetToolBar.IsToolBarActive(ToolBarType.Bottom, false);
            }
            play = StartCoroutine(IPlay(data));
        }

        /// <summary>
        /// Ends when the player has closed the window.
        /// </summary>
        public IEnumerator OnGameOutShow(string type, string calltag)
        {
            Show(type, calltag);
            yield return new WaitWhile(() => IsShow);
        }

        private IEnumerator IPlay(EscapeSystem.TextDataAsset.TextData data)
        {
            for (int i = 0; i < data.dataobjs.Count; i++)
            {
                string text = data.dataobjs[i].text;
                textlabel.text = string.Empty;
                istap = false;
                for (int j = 0; j < text.Length && !istap; j++)
                {
                    textlabel.text = PublicMethod.StringBuild(textlabel.text, text[j].ToString());
                    yield return CoroutineCommon.Wait(data.dataobjs[i].sendspeed);
                }

                textlabel.text = text;
                istap = false;
                yield return new WaitUntil(() => istap);
            }

            play = null;
            OnClose();
        }

        public void OnTap()
        {
            istap = true;
        }

        public void OnClose()
        {
            AudioController.Play("btn_close");
            OnClose_NoSound();
        }

        public void OnClose_NoSound()
        {
            if (play != null)
            {
                StopCoroutine(play);
                play = null;
            }

            IsActive = false;
            if (IsShow && manager != null)
            {
                manager.GetToolBar.IsToolBarActive(ToolBarType.Bottom, true);
            }
            IsShow = false;
        }
    }
}
