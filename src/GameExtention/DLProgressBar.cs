/*
 * ProgressUpdate writes the completed fraction to a label and a fill sprite. ProgressEnd hides the
 * body after a short delay.
 */
using UnityEngine;
using System.Collections;

namespace GameExtention
{
	public class DLProgressBar : MonoBehaviour
	{

		[SerializeField]
		GameObject body;
		[SerializeField]
		UILabel progresslabel;
		[SerializeField]
		UIBasicSprite progressbar;
		[SerializeField, MyRange (0.0f, 1.0f)]
		float waittime = 0.25f;

		public
		DLProgressBar ()
		{
		}

		public bool IsActive {
			get{ return body.activeSelf; }
			set{ body.SetActive (value); }
		}

		public
		void ProgressUpdate (int count, int maxcount)
		{
			// Example: count 3 of 4 gives 0.75, shown as "75.00%". A maxcount of zero yields
			// infinity or NaN from float division.
			float elm = (float)count / (float)maxcount;
			if (progresslabel != null) {
				progresslabel.text = elm.ToString ("0.00%");
			}
			if (progressbar != null) {
				progressbar.fillAmount = elm;
			}
		}

		public
		Coroutine ProgressEnd ()
		{
			return StartCoroutine (IProgressEnd ());
		}

		IEnumerator IProgressEnd ()
		{
			// Uses scaled time. The Coroutine returned by ProgressEnd lets a caller wait until the
			// bar is hidden.
			yield return new WaitForSeconds (waittime);
			IsActive = false;
		}
	}
}
