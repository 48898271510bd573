using UnityEngine;

/// <summary>
/// ステージのカメラをまとめる（BaseGameManager.GetCameraCon）
/// The cameras are looked up among this object's children.
/// </summary>
public class CameraController : MonoBehaviour
{
	BgCamera bgcamera;
	UpCamera upcamera;

	public BgCamera GetBgCamera
	{
		get
		{
			if (bgcamera == null)
			{
				bgcamera = GetComponentInChildren<BgCamera>(true);
			}
			return bgcamera;
		}
	}

	public UpCamera GetUpCamera
	{
		get
		{
			if (upcamera == null)
			{
				upcamera = GetComponentInChildren<UpCamera>(true);
			}
			return upcamera;
		}
	}
}
