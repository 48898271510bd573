/*
 * Compares two lists element by element, in order, with default equality; a null list throws.
 */
using System.Collections.Generic;
using System.Linq;

public static class MyExtention
{
	/// <summary>
	/// 同じ長さで、同じ順に同じ要素が並んでいればtrue
	/// </summary>
	public static bool ListEqual<T>(List<T> a, List<T> b)
	{
		return a.SequenceEqual(b);
	}
}
