/*
 * Groups background events: it keeps a serialized list of BgObjEvent components, location and tag
 * strings, a background Transform and an auto-clean switch. Clean walks the list, lets each event
 * drop its material and then destroys that event's GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// [AddComponentMenu("EscapeSystem/BgObj/BgObjGroup")]
	/// 背景オブジェクトグループ
	/// </summary>
	[AddComponentMenu("EscapeSystem/BgObj/BgObjGroup")]
	public class BgObjGroup : MonoBehaviour
	{
		public enum SwitchType
		{
			OFF,
			ON
		}

		[SerializeField]
		SwitchType autoclean = SwitchType.ON;

		public bool IsAutoClean {
			get{ return autoclean == SwitchType.ON; }
		}

		[SerializeField]
		string _location;

		public string Location {
			get{ return _location; }
		}

		[SerializeField]
		private string _tag;

		public string Tag {
			get{ return _tag; }
		}

		[SerializeField, HideInInspector]
		List<BgObjEvent> list = new List<BgObjEvent> ();

		public
		List<BgObjEvent> EventList {
			get{ return list; }
		}

		//キャッシュ＝時間短縮
		GameObject cachegameobj;
		//キャッシュ＝時間短縮
		Transform cachetransform;

		public bool IsActive {
			get{ return CacheGameObject.activeSelf; }
			set{ CacheGameObject.SetActive (value); }
		}

		public GameObject CacheGameObject {
			get{ if (cachegameobj == null) {
					cachegameobj = gameObject;
				}
				return cachegameobj; }
		}

		public Transform CacheTransform {
			get{ if (cachetransform == null) {
					cachetransform = transform;
				}
				return cachetransform; }
		}

		//キャッシュ終わり

		public string ObjName {
			get{ return CacheGameObject.name; }
		}

		[SerializeField]
		Transform background;

		public Transform BackGround {
			get{ return background; }
		}

		SpriteRenderer background_sprite;

		public
		SpriteRenderer BackGroundSprite {
			get {
				if (background_sprite == null) {
					// The SpriteRenderer on the background is looked up once and then reused.
					background_sprite = background.GetComponent<SpriteRenderer> ();
				}
				return background_sprite;
			}
		}

		[HideInInspector]
		public
		bool check = false;
		[HideInInspector]
		public
		bool parentcheck = false;

		public
		void Init ()
		{
		}

		public
		void Clean ()
		{
			// Null entries are skipped. Destroy takes effect at the end of the frame, and the
			// entries stay in the list. Once destroyed, they compare equal to null, so a later
			// Clean passes over them.
			for (int i = 0; i < list.Count; i++) {
				if (list [i] != null) {
					list [i].Clean ();
					if (list [i].CacheGameObject != null) {
						Destroy (list [i].CacheGameObject);
					}
				}
			}
		}
	}
}
