/*
 * Wraps one background object so callers can fire its inspector-set down, up, move, moved and stay
 * events and can read or toggle its activity, renderer and collider. Its GameObject, Transform,
 * renderer, collider and save-data lookups are fetched on first use and then cached. Awake derives
 * the numeric type. Init must run before ParentName can name a group. With the scale switch on,
 * ButtonDown starts a press tween that Update plays out: the object scales to tweenscale and back,
 * and its collider stays off until the tween finishes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace EscapeSystem
{
	/// <summary>
	///  [AddComponentMenu("EscapeSystem/BgObj/BgObjEvent")]
	/// 背景オブジェクトのイベントデータ
	/// </summary>
	[AddComponentMenu("EscapeSystem/BgObj/BgObjEvent")]
	public class BgObjEvent : MonoBehaviour, IObjEvent
	{
		public enum EventType
		{
			オブジェクト2D,
			オブジェクト3D
		}

		[SerializeField, HideInInspector]
		public EventType eventtype;

		public enum ObjType
		{
			共通オブジェクト,
			固有オブジェクト
		}

		[SerializeField, HideInInspector]
		public ObjType objtype;

		public enum ScaleSwitch
		{
			OFF,
			ON
		}

		[SerializeField]
		ScaleSwitch scaleswitch;

		[SerializeField]
		private bool iseditor  = true;

		[SerializeField]
		private string eventtag;

		public string GetEventTag{ get { return eventtag;} }

		public int type { get; set; }

		//キャッシュ＝時間短縮
		GameObject cachegameobj;
		//キャッシュ＝時間短縮
		Transform cachetransform;

		public GameObject CacheGameObject {
			get{ if (cachegameobj == null) {
					cachegameobj = base.gameObject;
				}
				return cachegameobj; }
		}

		public Transform CacheTransform {
			get{ if (cachetransform == null) {
					cachetransform = base.transform;
				}
				return cachetransform; }
		}

		//キャッシュ終わり

		public Transform GetTransform {
			get{ return CacheTransform; }
		}

		public Vector3 Position {
			get{ return CacheTransform.position; }
			set{ CacheTransform.position = value; }
		}

		public Vector3 LocalPosition {
			get{ return CacheTransform.localPosition; }
			set{ CacheTransform.localPosition = value; }
		}

		public Vector3 LocalScale {
			get{ return CacheTransform.localScale; }
			set{ CacheTransform.localScale = value; }
		}

		public Quaternion LocalRotation {
			get{ return CacheTransform.localRotation; }
			set{ CacheTransform.localRotation = value; }
		}

		Renderer render;

		public Renderer GetRender {
			get{ if (render == null) {
					render = CacheGameObject.GetComponent<Renderer> ();
				}
				return render;
			}
		}

		SpriteRenderer spriterender;

		public SpriteRenderer GetSpriteRenderer {
			get{ if (spriterender == null) {
					spriterender = CacheGameObject.GetComponent<SpriteRenderer> ();
				}
				return spriterender;
			}
		}

		public Transform Parent {
			get{ return CacheTransform.parent; }
			set{ CacheTransform.parent = value; }
		}

		public string ParentName {
			// Until Init has found a StageBackground above this object, this returns a fixed
			// placeholder label instead of a group name.
			get{ return GetStageObject != null ? GetStageObject.Name : "グループ無し"; }
		}

		public string ObjName {
			get{ return CacheGameObject.name; }
		}

		public bool IsEditor {
			get{ return iseditor; }
		}

		public bool IsActive {
			get{ return CacheGameObject != null ? CacheGameObject.activeSelf : false; }
			set{ if (CacheGameObject != null) {
					CacheGameObject.SetActive (value);
				}
			}
		}

		/// <summary>
		/// The 3D collider takes priority, and the 2D one is used only when there is no 3D one.
		/// With neither, the getter returns false and the setter does nothing.
		/// </summary>
		public bool IsColl {
			get {
				if (GetColl3D != null) {
					return GetColl3D.enabled;
				} else if (GetColl2D != null) {
					return GetColl2D.enabled;
				}
				return false;
			}
			set {
				if (GetColl3D != null) {
					coll3d.enabled = value;
				} else if (GetColl2D != null) {
					coll2d.enabled = value;
				}
			}
		}

		Collider coll3d;

		public Collider GetColl3D {
			get{ if (coll3d == null) {
					coll3d = CacheGameObject.GetComponent<Collider> ();
				}
				return coll3d;
			}
		}

		Collider2D coll2d;

		public Collider2D GetColl2D {
			get{ if (coll2d == null) {
					coll2d = CacheGameObject.GetComponent<Collider2D> ();
				}
				return coll2d;
			}
		}

		public bool IsRender {
			get{ if (render == null) {
					render = CacheGameObject.GetComponent<Renderer> ();
				}
				return render.enabled;
			}
			set{ if (render == null) {
					render = CacheGameObject.GetComponent<Renderer> ();
				}
				if (render != null) {
					render.enabled = value;
				}
			}
		}

		[SerializeField]
		private UnityEvent downevent;
		[SerializeField]
		private UnityEvent upevent;
		[SerializeField]
		private UnityEvent moveevent;
		[SerializeField]
		private UnityEvent movedevent;
		[SerializeField]
		private UnityEvent stayevent;

		public string SearchTag {
			get{ return eventtag; }
		}

		public StageBackground GetStageObject { get; set; }

		/// <summary>
		/// Counts only the persistent listeners assigned in the inspector. Listeners added at
		/// runtime with AddListener do not count.
		/// </summary>
		public bool IsButtonDown{ get { return downevent.GetPersistentEventCount () > 0;}}

		public bool IsButtonUp{ get { return upevent.GetPersistentEventCount () > 0;}}

		public T GetObjComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		SaveDataToObj savedata;

		public SaveDataToObj GetSaveData {
			get { 
				if (savedata == null) {
					savedata = GetObjComponent<SaveDataToObj> ();
				}
				return savedata;
			}
		}

		private void Awake ()
		{
			type = eventtype == EventType.オブジェクト2D ? 0 : 1;
		}

		public
		void Init ()
		{
			CacheGameObject.layer = LayerMask.NameToLayer ("BgObj");
			// The search includes inactive objects and starts at this GameObject, then walks
			// upward, so element 0 is the nearest StageBackground. When none exists,
			// GetStageObject keeps its previous value.
			List<StageBackground> elm = CacheGameObject.GetComponentsInParent<StageBackground> (true).ToList ();
			if (elm.Count > 0) {
				GetStageObject = elm [0];
			}
		}

		public
		void SetActive (bool isactive)
		{
			IsActive = isactive;
		}

		//コンポーネント
		public
		void ButtonDown ()
		{
			// A press is ignored only when both flags are set. Update never sets both, so this
			// arises only when ButtonDown ran during the shrink-back phase.
			if (istween_start && istween_end && scaleswitch == ScaleSwitch.ON) {
				return;
			}
			downevent.Invoke ();
			// The collider is switched off so collider-based hits stop until Update turns it back
			// on. The current scale is saved as the point to return to.
			if (scaleswitch == ScaleSwitch.ON) {
				IsColl = false;
				istween_start = true;
				initscale = LocalScale;
				// Real time is used, so the tween runs at the same speed whatever Time.timeScale
				// is, even at zero.
				starttime = Time.realtimeSinceStartup;
			}
		}

		public
		void ButtonUp ()
		{
			upevent.Invoke ();
		}

		public
		void ButtonMove ()
		{
			moveevent.Invoke ();
		}

		public
		void ButtonMoved ()
		{
			movedevent.Invoke ();
		}

		public
		void ButtonStay ()
		{
			stayevent.Invoke ();
		}

		/// <summary>
		/// Seconds for each half of the press tween, so a full grow-and-shrink takes twice this.
		/// </summary>
		[SerializeField]
		float interval = 0.2f;
		[SerializeField]
		Vector3 tweenscale = Vector3.one;
		[HideInInspector]
		public bool check = false;

		float starttime = 0.0f;

		Vector3 initscale = Vector3.zero;

		/// <summary>
		/// While start is set, the scale grows toward tweenscale. While end is set, it shrinks back
		/// to initscale.
		/// </summary>
		bool istween_start = false, istween_end = false;

		void Update ()
		{
			if (scaleswitch == ScaleSwitch.ON) {
				if (istween_start) {
					// Example: with interval 0.2 and 0.1 s elapsed, t is 0.5, so the scale sits
					// halfway between initscale and tweenscale.
					float curtime = Time.realtimeSinceStartup - starttime;
					if (curtime <= interval) {
						Vector3 ret = Vector3.Lerp (initscale, tweenscale, curtime / interval);
						LocalScale = ret;
					} else {
						// The clock is reset here because the shrink block below runs in this same
						// frame and must begin from zero elapsed time.
						starttime = Time.realtimeSinceStartup;
						LocalScale = tweenscale;
						istween_start = false;
						istween_end = true;
					}
				}
				
				if (istween_end) {
					float curtime = Time.realtimeSinceStartup - starttime;
					if (curtime <= interval) {
						Vector3 ret = Vector3.Lerp (tweenscale, initscale, curtime / interval);
						LocalScale = ret;
					} else {
						// The scale snaps to its exact starting value, and only now does the
						// collider come back.
						LocalScale = initscale;
						istween_end = false;
						IsColl = true;
					}
				}
			}
		}



		public void Clean ()
		{
			// BgObjGroup.Clean calls this before destroying the object.
			GetSpriteRenderer.material = null;
		}
	}
}
