/*
 * Bottom toolbar that holds the left and right arrow sprites, two close buttons, a joystick and a
 * back button, and exposes them so other components can attach callbacks. ArrowObj wraps a sprite
 * and holds one string callback, which EventExecute forwards. AnchorHeight reads and writes the
 * vertical pixel offset of a UIAnchor on the same game object. Init hides both close buttons and
 * collects the Collider2D components returned by GetAllChildren, and IsCollActive later switches
 * that whole group on or off, so it acts on nothing until Init has run.
 */
using GameExtention;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIBottombar : BaseObject
    {
        /// <summary>
        /// Serializable so the sprite reference can be assigned in the inspector as a nested field
        /// of the bar.
        /// </summary>
        [Serializable]
        public class ArrowObj
        {
            public delegate void ArrowEvent(string bgtag);

            [SerializeField]
            private UIBasicSprite _arrow = null;

            private ArrowEvent _arrow_event = null;

            public Transform CachedTransform
            {
                get
                {
                    return _arrow.cachedTransform;
                }
            }

            public bool IsActive
            {
                get
                {
                    return _arrow.gameObject.activeSelf;
                }
            }
            
            public void Init()
            {
            }
            
            /// <summary>
            /// A null callback is ignored, so an earlier handler stays registered. A non-null one
            /// replaces it, because only one handler is held.
            /// </summary>
            public void SetEvent(ArrowEvent callback)
            {
                if(callback != null)
                {
                    _arrow_event = callback;
                }
            }

            /// <summary>
            /// Does nothing when no handler has been registered.
            /// </summary>
            public void EventExecute(string bgtag)
            {
                if (_arrow_event != null)
                {
                    _arrow_event(bgtag);
                }

            }

            /// <summary>
            /// Both flags go straight to the sprite's SetActive extension. IsArrowActive always
            /// passes false for iscolor.
            /// </summary>
            public void SetActive(bool iscolor,bool value)
            {
                _arrow.SetActive(iscolor, value);
            }
        }

        /// <summary>
        /// A Flags enum, so All (value 3) selects both arrows and HasFlag tests each bit on its
        /// own.
        /// </summary>
        [Flags]
        public enum ArrowType
        {
            Left = 1,
            Right = 2,
            All = Left | Right
        }
        
        [SerializeField]
        private ArrowObj left = null,right = null;
        
        [SerializeField]
        private ButtonObj upclose = null;

        [SerializeField]
        private ButtonObj bgupclose = null;

        [SerializeField]
        private UIJoyStick joystick = null;

        public UIButtonObj back;

        //----UIAnckor----
        private UIAnchor anchor; //UIAnchor---->yのみ
        /// <summary>
        /// Filled by Init. IsCollActive loops over whatever this list holds.
        /// </summary>
        private List<Collider2D> colls = new List<Collider2D>();

        //----Profetyt----
        public ArrowObj LeftArrow
        {
            get
            {
                return left;
            }
        }

        public ArrowObj RightArrow
        {
            get
            {
                return right;
            }
        }

        public ButtonObj UpClose
        {
            get
            {
                return upclose;
            }
        }
        
        public ButtonObj BgUpClose
        {
            get
            {
                return bgupclose;
            }
        }

        public UIJoyStick JoyStick
        {
            get
            {
                return joystick;
            }
        }

        /// <summary>
        /// The UIAnchor is looked up on the first get or set and cached in anchor after that.
        /// </summary>
        public float AnchorHeight
        {
            get {
                if (anchor == null){
                    anchor = CacheGameObject.GetComponent<UIAnchor>();
                }
                return anchor.pixelOffset.y;
            }

            set 
            {
                if (anchor == null)
                {
                    anchor = CacheGameObject.GetComponent<UIAnchor>();
                }

                // The whole Vector2 offset is copied, its y changed, and then written back.
                var v = anchor.pixelOffset;
                v.y = value;
                anchor.pixelOffset = v;
                // runOnlyOnce is cleared so that AnchorUpdate repositions with the new offset. It
                // is then set to true no matter what value it had before.
                anchor.runOnlyOnce = false;
                anchor.AnchorUpdate();
                anchor.runOnlyOnce = true;
            }
        }

        //----メソッド----
        public void Init()
        {
            //UpScreenのボタンをInvisibleにしておく
            UpClose.SetActive(false, false);

            //UpScreenの背景ボタンをInvisibleにしておく
            bgupclose.SetActive(false, false);

            //子供のコライダーを格納しておく
            List<Collider2D> temp = this.CacheTransform.GetAllChildren<Collider2D>(true);
            temp.ForEach(child =>
            {
                colls.Add(child);
            });
        }

        //矢印使用許可・不許可
        public void IsArrowActive(ArrowType type, bool isactive)
        {
            // Each side is checked on its own: Left (1) affects only the left arrow, Right (2)
            // only the right, and All (3) both.
            if (type.HasFlag(ArrowType.Left))
            {
                this.left.SetActive(false, isactive);
            }

            if (type.HasFlag(ArrowType.Right))
            {
                this.right.SetActive(false, isactive);
            }

        }

        //コライダー
        public void IsCollActive(bool IsActive)
        {
            // Gives every collider collected in Init the same enabled state.
            for (int i=0; i < colls.Count; i++)
            {
                colls[i].enabled = IsActive;
            }
        }



    }
}
