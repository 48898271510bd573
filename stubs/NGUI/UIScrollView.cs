// Stand-in for NGUI's UIScrollView: the content pivot the game sets and its panel; nothing is laid out or dragged.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public void ResetPosition()
	{
	}
}
