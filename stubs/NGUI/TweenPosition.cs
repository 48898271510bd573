// Stand-in for NGUI's TweenPosition: moves its local position from `from` to `to`.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Transform cachedTransform
	{
		get { return transform; }
	}

	protected override void OnUpdate(float factor)
	{
		cachedTransform.localPosition = from + (to - from) * factor;
	}
}
