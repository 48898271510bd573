/*
 * Wraps a button sprite with a Collider2D that is found when first needed, and holds a single
 * Action event. Setting IsGrayScale to true turns the collider off and calls the sprite's
 * SetActive with false; setting it to false reverses both. EventExecute raises OnEvent when it has
 * subscribers, and OnDestroy clears them.
 */
using System;
using UnityEngine;

namespace UI
{
    public class UIButtonObj : BodyBase
    {
        [SerializeField]
        private UIBasicSprite button = null;

        private Collider2D coll2d = null;

        public event Action OnEvent = null;


        private bool isgrayscale = false;


        //----Profety----
        public bool IsGrayScale
        {
            get
            {
                return isgrayscale;
            }

            set
            {
                isgrayscale = value;
                // The collider state is always the opposite of the grayscale flag, so a grayscale
                // button takes no clicks.
                IsColl2D = isgrayscale == true ? false : true;
                button.SetActive(true, isgrayscale == true ? false : true);
            }
        }

        /// <summary>
        /// Both accessors fetch the collider from the button sprite on first use. If there is none,
        /// the getter returns false and the setter does nothing.
        /// </summary>
        public bool IsColl2D
        {

            get
            {
                if(coll2d == null)
                {
                    coll2d = button.GetComponent<Collider2D>();
                }

                return coll2d != null ? coll2d.enabled : false;
            }

            set
            {
                if(coll2d == null)
                {
                    coll2d = button.GetComponent<Collider2D>();
                }

                if(coll2d != null)
                {
                    coll2d.enabled = value;
                }
            }
        }

        public Color color
        {
            get
            {
                return button.color;
            }
            set
            {
                button.color = value;
            }
        }

        //----イベント関連のメソッド----
        void OnDestroy()
        {
            // Subscribers are dropped only when body is non-null; otherwise the method returns
            // early.
            if (body == null)
                return;

            if (this.OnEvent != null)
                this.OnEvent = null;
        }

        public void EventExecute()
        {
            if (this.OnEvent != null)
            {
                this.OnEvent();
            }
        }
    }
}
