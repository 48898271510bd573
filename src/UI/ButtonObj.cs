using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// A toolbar button: the sprite's tap calls EventExecute, which runs the callback given to
    /// SetEvent.
    /// </summary>
    [Serializable]
    public class ButtonObj
    {
        [SerializeField]
        private UIBasicSprite _button = null;

        private Action _button_event = null;

        public void SetEvent(Action callback)
        {
            _button_event = callback;
            UIEventListener.Get(_button.gameObject).onClick = go => EventExecute();
        }

        public void EventExecute()
        {
            if (_button_event != null)
            {
                _button_event();
            }
        }

        public void SetActive(bool iscolor, bool value)
        {
            _button.SetActive(iscolor, value);
        }
    }
}
