using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// [AddComponentMenu("EscapeSystem/UpObj/UpScreenManager")]
	/// 上部画面（アイテムのアップ）の管理
	/// Each child of this object is the up screen of the tag that is its name (mostly item names).
	/// Init moves them under the UI's up-object parent; one of them shows at a time.
	/// </summary>
	[AddComponentMenu("EscapeSystem/UpObj/UpScreenManager")]
	public class UpScreenManager : MonoBehaviour
	{
		List<GameObject> upobjs = new List<GameObject>();

		UpCamera upcamera;

		GameObject current;

		/// <summary>
		/// Raised with the tag of the up screen that opens.
		/// </summary>
		public event System.Action<string> OnShowEvent;

		/// <summary>
		/// Raised when the up screen closes.
		/// </summary>
		public event System.Action OnCloseEvent;

		/// <summary>
		/// true while up-screen taps are blocked (InputEventTrigger skips them).
		/// </summary>
		public bool IsColl { get; set; }

		public bool IsActive
		{
			get { return current != null; }
		}

		/// <summary>
		/// upobjparent is UIManager.GetUpobjParent; with none, the up screens stay where they are.
		/// </summary>
		public void Init(Transform upobjparent, UpCamera _upcamera)
		{
			upcamera = _upcamera;
			upobjs.Clear();
			foreach (Transform child in transform)
			{
				upobjs.Add(child.gameObject);
			}
			upobjs.ForEach(obj =>
			{
				if (upobjparent != null)
				{
					obj.transform.SetParent(upobjparent, false);
				}
				obj.SetActive(false);
			});
			current = null;
			IsColl = false;
			upcamera.IsActive = false;
		}

		public void Show(string uptag)
		{
			GameObject upobj = upobjs.Find(obj => obj.name == uptag);
			if (upobj == null)
			{
				return;
			}
			if (current != null)
			{
				current.SetActive(false);
			}
			current = upobj;
			current.SetActive(true);
			upcamera.IsActive = true;
			if (OnShowEvent != null)
			{
				OnShowEvent(uptag);
			}
		}

		/// <summary>
		/// The up screens of used items go away for good; an open one closes first.
		/// </summary>
		public void RemoveUpObj(params string[] uptags)
		{
			foreach (string uptag in uptags)
			{
				GameObject upobj = upobjs.Find(obj => obj.name == uptag);
				if (upobj == null)
				{
					continue;
				}
				if (upobj == current)
				{
					AllClose(false);
				}
				upobjs.Remove(upobj);
				Destroy(upobj);
			}
		}

		public void AllClose()
		{
			AllClose(true);
		}

		/// <summary>
		/// Closes the up screen; issound plays the close sound when one was open.
		/// </summary>
		public void AllClose(bool issound)
		{
			bool isopen = current != null;
			upobjs.ForEach(obj => obj.SetActive(false));
			current = null;
			upcamera.IsActive = false;
			if (!isopen)
			{
				return;
			}
			if (issound)
			{
				AudioController.Play("btn_close");
			}
			if (OnCloseEvent != null)
			{
				OnCloseEvent();
			}
		}
	}
}
