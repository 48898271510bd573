using UnityEngine;

/// <summary>
/// 指で回すボール
/// A drag around the ball turns it about z by the angle the finger sweeps around its centre.
/// The ball's background events call OnRotateStart on the press and OnRotate while dragging.
/// </summary>
public class BallRotate : MonoBehaviour
{
	public delegate void RotateCheck(float value);

	public event RotateCheck OnCheck;

	/// <summary>
	/// Degrees turned, positive anticlockwise, kept within one turn either way (-360 to 360, both excluded).
	/// </summary>
	public float angle_z { get; private set; }

	private float preangle;

	public void OnRotateStart()
	{
		preangle = TapAngle();
	}

	public void OnRotate()
	{
		float angle = TapAngle();
		angle_z = (angle_z + Normalize(angle - preangle)) % 360.0f;
		preangle = angle;
		transform.localRotation = Quaternion.Euler(0.0f, 0.0f, angle_z);

		if (OnCheck != null)
		{
			OnCheck(angle_z);
		}
	}

	private float TapAngle()
	{
		Vector3 diff = InputEventTrigger.BgTapPoint - transform.position;
		return Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
	}

	private static float Normalize(float angle)
	{
		while (angle > 180.0f)
		{
			angle -= 360.0f;
		}
		while (angle <= -180.0f)
		{
			angle += 360.0f;
		}
		return angle;
	}
}
