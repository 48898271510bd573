/*
 * A base for UI objects that caches its own GameObject and Transform on first access. It switches
 * itself on and off through the cached GameObject, so subclasses can reuse both references without
 * looking them up again.
 */
using UnityEngine;

namespace UI
{
    public class BaseObject : MonoBehaviour
    {
        //キャッシュ＝時間短縮
        private GameObject cachegameobj;
        private Transform cachetransform;

        public GameObject CacheGameObject
        {
            get
            {
                if (cachegameobj == null)
                {
                    cachegameobj = gameObject;
                }
                return cachegameobj;
            }
        }

        public Transform CacheTransform
        {
            get
            {
                if (cachetransform == null)
                {
                    cachetransform = transform;
                }
                return cachetransform;
            }
        }

        /// <summary>
        /// Reads activeSelf, so this stays true even while a parent is inactive.
        /// </summary>
        public bool IsActive
        {
            get { return CacheGameObject.activeSelf; }
            set { CacheGameObject.SetActive(value); }
        }
    }
}
