/*
 * Keeps one optional callback for each menu button, stored through the matching Set method, and
 * runs it when that button's handler fires. OnMenu plays the open sound and shows the body. Every
 * button except Back leaves the menu shown and plays no sound of its own, so what happens next is
 * up to its callback.
 */
using System;

namespace UI
{
    /// <summary>
    /// In-game menu opened from the top bar's Home button. Each button runs the callback set for
    /// it; a null callback means the button does nothing. Back closes the menu.
    /// </summary>
    public class UIMenu : BodyBase
    {
        /// <summary>
        /// Each Set method overwrites the earlier value rather than adding to it, so only the last
        /// callback given for a button runs.
        /// </summary>
        private Action homeevent = null;
        private Action selectevent = null;
        private Action backevent = null;
        private Action hintevent = null;
        private Action answerevent = null;
        private Action mailevent = null;

        public void OnMenu()
        {
            // The sound plays before the body shows, and it plays again when the menu is already
            // open.
            AudioController.Play("btn");
            IsActive = true;
        }

        public void SetHomeEvent(Action callback)
        {
            homeevent = callback;
        }

        public void SetSelectEvent(Action callback)
        {
            selectevent = callback;
        }

        public void SetBackEvent(Action callback)
        {
            backevent = callback;
        }

        public void SetHintEvent(Action callback)
        {
            hintevent = callback;
        }

        public void SetAnswerEvent(Action callback)
        {
            answerevent = callback;
        }

        public void SetMailEvent(Action callback)
        {
            mailevent = callback;
        }

        //----ボタン----
        public void OnHome()
        {
            // Only the callback runs here; the menu stays visible unless the callback hides it.
            EventExecute(homeevent);
        }

        public void OnSelect()
        {
            EventExecute(selectevent);
        }

        public void OnBack()
        {
            AudioController.Play("btn_close");
            // The menu is hidden before the callback runs, so a back callback that calls OnMenu
            // leaves the menu shown.
            IsActive = false;
            EventExecute(backevent);
        }

        public void OnHint()
        {
            EventExecute(hintevent);
        }

        public void OnAnswer()
        {
            EventExecute(answerevent);
        }

        public void OnMail()
        {
            EventExecute(mailevent);
        }

        private void EventExecute(Action callback)
        {
            if (callback != null)
            {
                callback();
            }
        }
    }
}
