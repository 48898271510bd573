using UnityEngine;

namespace UI
{
    /// <summary>
    /// The component stays on an active object; showing and hiding switches body.
    /// </summary>
    public class BodyBase : MonoBehaviour
    {
        [SerializeField]
        protected GameObject body = null;

        public bool IsActive
        {
            get { return body.activeSelf; }
            set { body.SetActive(value); }
        }
    }
}
