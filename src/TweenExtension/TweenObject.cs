using System.Collections;
using UnityEngine;

namespace TweenExtension
{
	/// <summary>
	/// [AddComponentMenu("TweenExtension/TweenObject")]
	/// 引き出しから出てくるオブジェクト
	/// PlayForward slides it from `from` to `to` (local positions). Its collider is off during the
	/// slide and comes back on when the slide ends, so it can be tapped only once it is out.
	/// </summary>
	[AddComponentMenu("TweenExtension/TweenObject")]
	public class TweenObject : MonoBehaviour
	{
		[SerializeField]
		Vector3 from;
		[SerializeField]
		Vector3 to;
		[SerializeField]
		float duration = 0.5f;

		public bool IsActive
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		/// <summary>
		/// Collider on = tappable. The 3D collider comes first, as in BgObjEvent.
		/// </summary>
		public bool IsColl
		{
			get
			{
				Collider coll3d = GetComponent<Collider>();
				if (coll3d != null)
				{
					return coll3d.enabled;
				}
				Collider2D coll2d = GetComponent<Collider2D>();
				return coll2d != null && coll2d.enabled;
			}
			set
			{
				Collider coll3d = GetComponent<Collider>();
				if (coll3d != null)
				{
					coll3d.enabled = value;
					return;
				}
				Collider2D coll2d = GetComponent<Collider2D>();
				if (coll2d != null)
				{
					coll2d.enabled = value;
				}
			}
		}

		public void ResetToBeginning()
		{
			StopAllCoroutines();
			transform.localPosition = from;
		}

		public void PlayForward()
		{
			StopAllCoroutines();
			StartCoroutine(IPlay());
		}

		IEnumerator IPlay()
		{
			IsColl = false;
			float time = 0.0f;
			while (time < duration)
			{
				transform.localPosition = Vector3.Lerp(from, to, time / duration);
				yield return null;
				time += Time.deltaTime;
			}
			transform.localPosition = to;
			IsColl = true;
		}
	}
}
