using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// [AddComponentMenu("EscapeSystem/BgObj/SaveDataToObj")]
	/// オブジェクトごとのセーブデータ
	/// BgObjEvent.GetSaveData finds it on the same object; it carries no data of its own yet.
	/// </summary>
	[AddComponentMenu("EscapeSystem/BgObj/SaveDataToObj")]
	public class SaveDataToObj : MonoBehaviour
	{
	}
}
