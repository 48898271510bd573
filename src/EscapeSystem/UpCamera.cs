using UnityEngine;

/// <summary>
/// 上部画面（アイテムのアップ）を映すカメラ
/// </summary>
public class UpCamera : MonoBehaviour
{
	public enum CameraType
	{
		Camera2D,
		Camera3D
	}

	/// <summary>
	/// 3D: taps hit up objects by ray; 2D: by 2D colliders at the tap point.
	/// </summary>
	public CameraType cameratype = CameraType.Camera2D;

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

	/// <summary>
	/// true while the up screen shows.
	/// </summary>
	public bool IsActive
	{
		get { return GetCamera.enabled; }
		set { GetCamera.enabled = value; }
	}

	public Vector3 ScreenToWorldPoint(Vector3 position)
	{
		return GetCamera.ScreenToWorldPoint(position);
	}

	public Ray ScreenPointToRay(Vector3 position)
	{
		return GetCamera.ScreenPointToRay(position);
	}
}
