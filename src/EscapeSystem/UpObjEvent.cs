/*
 * Carries the UnityEvents set in the scene for one up-screen object and invokes each one when its
 * matching Button method is called. Awake sorts the object as 3D or events-only by its collider,
 * and the properties switch its activity, its renderer and its local position.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EscapeSystem
{
	/// <summary>
	/// [AddComponentMenu("EscapeSystem/UpObj/UpObjEvent")]
	/// 上部画面（アイテムのアップ）のオブジェクトのイベントデータ
	/// </summary>
	[AddComponentMenu("EscapeSystem/UpObj/UpObjEvent")]
	public class UpObjEvent : MonoBehaviour, IObjEvent
	{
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

		/// <summary>
		/// Set in Awake: EventObjType.Object3D when a 3D collider sits on this object, otherwise
		/// EventObjType.Events.
		/// </summary>
		public int type { get; private set; }

		/// <summary>
		/// Looked up on the first use of IsRender, so that property needs a Renderer on the same
		/// object.
		/// </summary>
		Renderer render;

		public bool IsActive
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		public bool IsRender
		{
			get
			{
				if (render == null)
				{
					render = GetComponent<Renderer>();
				}
				return render.enabled;
			}
			set
			{
				if (render == null)
				{
					render = GetComponent<Renderer>();
				}
				render.enabled = value;
			}
		}

		public Vector3 LocalPosition
		{
			get { return transform.localPosition; }
			set { transform.localPosition = value; }
		}

		/// <summary>
		/// Like BgObjEvent, only listeners set up in the scene count.
		/// </summary>
		public bool IsButtonDown
		{
			get { return downevent.GetPersistentEventCount() > 0; }
		}

		public bool IsButtonUp
		{
			// Counts only listeners set in the inspector, as IsButtonDown does; listeners added at
			// runtime leave this false.
			get { return upevent.GetPersistentEventCount() > 0; }
		}

		private void Awake()
		{
			// A 3D collider makes it a 3D object, hit by the up camera's ray.
			type = GetComponent<Collider>() != null ? EventObjType.Object3D : EventObjType.Events;
		}

		/// <summary>
		/// Runs every listener set for the press, in the order they were added.
		/// </summary>
		public void ButtonDown()
		{
			downevent.Invoke();
		}

		public void ButtonUp()
		{
			upevent.Invoke();
		}

		public void ButtonMove()
		{
			moveevent.Invoke();
		}

		public void ButtonMoved()
		{
			movedevent.Invoke();
		}

		public void ButtonStay()
		{
			stayevent.Invoke();
		}
	}
}
