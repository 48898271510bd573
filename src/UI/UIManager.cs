/*
 * Root UI controller. Awake caches the first camera, toolbar, menu and stage-clear components
 * found on this object or its children. Init then calls Init on every IUIObject beneath it,
 * inactive ones included. After that it wires the toolbar arrows and buttons and the menu buttons
 * to game-manager and stage-clear handlers. Init depends on the references Awake filled in.
 */
using EscapeSystem;
using System.Linq;
using UnityEngine;

namespace UI
{
    public class UIManager : MonoBehaviour
    {
        [SerializeField]
        private Transform upobj_parent = null;

        [SerializeField]
        private bool isfps = false;

        public Transform GetUpobjParent
        {
            get
            {
                return this.upobj_parent;
            }
        }

        public UICamera GetUICamera { get; private set; }

        public UIToolBar ToolBar { get; private set; }
        
        public UIMenu GetMenu { get; private set; }

        public UIStageClear GetStageClear { get; private set; }

        void Awake()
        {
            // Each lookup runs only while its property is still null.
            if (GetUICamera == null)
            {
                GetUICamera = transform.GetComponentInChildren<UICamera>();
            }

            if (ToolBar == null)
            {
                ToolBar = transform.GetComponentInChildren<UIToolBar>();
            }

            if (GetMenu == null)
            {
                GetMenu = transform.GetComponentInChildren<UIMenu>();
            }

            if (GetStageClear == null)
            {
                GetStageClear = transform.GetComponentInChildren<UIStageClear>();
            }

        }

        public void Init(BaseGameManager manager)
        {

            // Passing true includes inactive children, so panels that start hidden are initialized
            // too.
            var children = transform.GetComponentsInChildren<IUIObject>(true).ToList();
            children.ForEach(item =>
            {
                item.Init(manager);
            });
            // Events are wired only after every child has run its Init.
            SetEvent(manager);


        }

        void SetEvent(BaseGameManager manager)
        {
            if (ToolBar != null)
            {
                ToolBar.Bottombar.LeftArrow.SetEvent(manager.StageLeftMove);
                ToolBar.Bottombar.RightArrow.SetEvent(manager.StageRightMove);
                ToolBar.Bottombar.UpClose.SetEvent(manager.UpScreenClose);
                // The lambda reads GetMenu when Home is clicked, not when the handler is
                // registered.
                ToolBar.Topbar.Home.SetEvent(() =>
                {
                    this.GetMenu.OnMenu();
                });
                ToolBar.Topbar.Select.SetEvent(this.GetStageClear.OnSelect);
            }

            if (GetMenu != null)
            {
                GetMenu.SetHomeEvent(this.GetStageClear.OnHome);
                GetMenu.SetSelectEvent(this.GetStageClear.OnSelect);
                // Back gets a handler that does nothing.
                GetMenu.SetBackEvent(() => { });
                GetMenu.SetHintEvent(null);
                GetMenu.SetAnswerEvent(null);
                GetMenu.SetMailEvent(this.GetStageClear.OnMail);
            }
        }
    }
}
