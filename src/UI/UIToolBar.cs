using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The top and bottom toolbars and the location label. Active here means the bars take taps:
    /// switching one off turns off the colliders under it.
    /// </summary>
    public class UIToolBar : MonoBehaviour, IUIObject
    {
        [SerializeField]
        private UITopbar topbar = null;

        [SerializeField]
        private UIBottombar bottombar = null;

        [SerializeField]
        private UILabel location = null;

        private BaseGameManager manager = null;

        private List<Collider2D> topcolls = new List<Collider2D>();

        public UITopbar Topbar
        {
            get { return topbar; }
        }

        public UIBottombar Bottombar
        {
            get { return bottombar; }
        }

        /// <summary>
        /// Scenes without a stage manager call this themselves.
        /// </summary>
        public void Init()
        {
            bottombar.Init();
            if (bottombar.JoyStick != null)
            {
                bottombar.JoyStick.Init();
            }
            topcolls = topbar.CacheTransform.GetAllChildren<Collider2D>(true);
        }

        public void Init(BaseGameManager _manager)
        {
            manager = _manager;
            Init();
        }

        /// <summary>
        /// The label of the room shown now.
        /// </summary>
        public void SetLocation()
        {
            SetLocation(manager.GetLocation);
        }

        public void SetLocation(string _location)
        {
            location.text = _location;
        }

        public void IsToolBarActive(ToolBarType type, bool active)
        {
            if (type.HasFlag(ToolBarType.Top))
            {
                topcolls.ForEach(coll => coll.enabled = active);
            }

            if (type.HasFlag(ToolBarType.Bottom))
            {
                bottombar.IsCollActive(active);
            }
        }
    }
}
