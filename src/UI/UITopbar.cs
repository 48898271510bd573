using UnityEngine;

namespace UI
{
    /// <summary>
    /// Top toolbar: Home opens the menu, Select goes back to stage select (wired by UIManager).
    /// </summary>
    public class UITopbar : BaseObject
    {
        [SerializeField]
        private ButtonObj home = null;

        [SerializeField]
        private ButtonObj select = null;

        public ButtonObj Home
        {
            get { return home; }
        }

        public ButtonObj Select
        {
            get { return select; }
        }
    }
}
