using System.Collections.Generic;

namespace StageExtension
{
	/// <summary>
	/// 錠の入力が変わるたびに、入力中のキー（リストそのもの）を渡す
	/// </summary>
	public delegate void PushedKeyCheck(List<int> keys);
}
