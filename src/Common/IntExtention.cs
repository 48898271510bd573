public static class IntExtention
{
	/// <summary>
	/// flagのビットが一つでも立っていればtrue（LayerMask.value と 1 &lt;&lt; layer の照合用）
	/// </summary>
	public static bool HasFlag(this int self, int flag)
	{
		return (self & flag) != 0;
	}
}
