/*
 * Fades the alpha of a set of sprite renderers from one value to another over a fixed time, after
 * an optional delay. It uses real time, so the time scale does not affect it. Update drives the
 * whole run: when the time is up it sets the final alpha once, fires OnFinish and disables itself.
 * Replaying needs ResetParam before Play, since the delay and start times are each recorded only
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.Events;

[ExecuteInEditMode]
public class SpriteGroupTweenAlpha : MonoBehaviour
{
	[SerializeField, MyRange(0, 1.0f)] float _from;//初期値
	[SerializeField, MyRange(0, 1.0f)] float _to;//終了値
	[SerializeField] float interval = 1.0f;//補間時間
    [SerializeField] float delay;//補間前ディレイ時間

	[SerializeField] List<SpriteRenderer> tween_groups = new List<SpriteRenderer>();

	public UnityEvent OnFinish;
	
	float starttime  = 0.0f;//スタート時間
	float delaytime = 0.0f;//遅延開始時間
	bool isdelay = false;
	bool isstarted = false;


	public bool IsActive
	{
		get { return this.gameObject.activeSelf; }
		set { this.gameObject.SetActive(value); }
	}
	public bool IsPlaying
	{
		get { return this.enabled; }
		private set { this.enabled = value; }
	}
	public bool IsFinished { get; private set; }

	/// <summary>
	/// Example: from 0, to 1 and interval 2, at 0.5 s after the start the alpha is Lerp(0, 1, 0.25)
	/// = 0.25. An interval of 0 or less goes straight to the end branch.
	/// </summary>
	void Update ()
	{
		//ディレイ
		if (0 < delay)
		{
			if (!isdelay)
			{
				isdelay = true;
				delaytime = Time.realtimeSinceStartup;
			}

			float diff = Time.realtimeSinceStartup - delaytime;
			if (diff <= delay)
				return;
		}

		StartTimeInit();

		float current_diff = Time.realtimeSinceStartup - starttime;
		if (current_diff < interval)
		{
			SpriteColorTween(current_diff);
		}
		else//終了
		{
			if (!IsFinished)
			{
				IsFinished = true;
				SetSpriteGroupColor(_to);
                OnFinish.Invoke();
			}
			IsPlaying = false;
		}
	}


	void StartTimeInit()
	{
		if (isstarted) return;
		IsFinished = false;
		isstarted = true;
		starttime = Time.realtimeSinceStartup;
	}

	public void Play()
	{
		IsPlaying = true;
	}

	void SpriteColorTween(float diff)
	{
		float value = Mathf.Lerp(_from, _to, diff / interval);
		SetSpriteGroupColor(value);
	}

    void SetSpriteGroupColor(float alpha)
    {
        for (int i = 0; i < tween_groups.Count; i++)
        {
            tween_groups[i].SetColor(alpha);
        }
    }

	public void ResetParam()
	{
		isdelay = false;
		isstarted = false;
	}
}
