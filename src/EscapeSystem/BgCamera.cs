/*
 * Converts screen points to world points through the Camera on the same object, looked up once and
 * cached.
 */
using UnityEngine;

/// <summary>
/// 背景を映すカメラ
/// </summary>
public class BgCamera : MonoBehaviour
{
	Camera cachecamera;

	Camera GetCamera
	{
		get
		{
			if (cachecamera == null)
			{
				cachecamera = GetComponent<Camera>();
			}
			return cachecamera;
		}
	}

	public Vector3 ScreenToWorldPoint(Vector3 position)
	{
		return GetCamera.ScreenToWorldPoint(position);
	}
}
