/*
 * Activates only body 0 when istop is true and only body 1 otherwise, deactivating the rest.
 */
using UnityEngine;
using EscapeSystem;

public class Clock : MonoBehaviour
{
	[SerializeField, Malee.Reorderable] private BgObjEventList bodys;

	public void OnBodyActive(bool istop)
	{
		int num = istop ? 0 : 1;
		for(int i=0; i<bodys.Count; i++)
		{
			bodys[i].IsActive = i == num;
		}
	}
}
