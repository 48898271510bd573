using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// [AddComponentMenu("EscapeSystem/BgObj/StageBackground")]
	/// 背景（部屋またはアップ）
	/// BgObjManager shows one of these at a time: a room, or the close-up open over it.
	/// </summary>
	[AddComponentMenu("EscapeSystem/BgObj/StageBackground")]
	public class StageBackground : MonoBehaviour
	{
		/// <summary>
		/// The background tag, e.g. "廊下A" or "廊下Aの絵画".
		/// </summary>
		[SerializeField]
		string _name;

		public string Name
		{
			get { return _name; }
		}

		public bool IsActive
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}
	}
}
