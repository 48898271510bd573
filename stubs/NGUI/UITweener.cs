// Stand-in for NGUI's UITweener: while enabled it moves its factor towards the end over duration seconds, then stops and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float factor;
	private bool forward = true;

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor += forward ? step : -step;
		bool finished = forward ? factor >= 1f : factor <= 0f;
		factor = Mathf.Clamp01(factor);
		OnUpdate(factor);

		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		OnUpdate(factor);
	}
}
