namespace StageExtension
{
	/// <summary>
	/// 錠の入力が変わるたびに、入力全体を一つの文字列で渡す
	/// </summary>
	public delegate void PushedKeyCheckToString(string value);
}
