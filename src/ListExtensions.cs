using System;
using System.Collections.Generic;

public static class ListExtensions
{
	static readonly Random random = new Random();

	/// <summary>
	/// Shuffles the list in place (Fisher-Yates).
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = random.Next(i + 1);
			T item = list[i];
			list[i] = list[j];
			list[j] = item;
		}
	}
}
