// Stand-in for NGUI's UICenterOnChild: nothing is laid out, so there is nothing to centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public void Recenter()
	{
	}
}
