namespace ZenveVik.Utils
{
	public static class StringUtils
	{
		public static string Format(string format, params object[] args)
		{
			return string.Format(format, args);
		}

		/// <summary>
		/// With after true, returns the text following the first separator; otherwise the text in
		/// front of it. Returns "" when the separator is absent.
		/// </summary>
		public static string strstr(string text, string separator, bool after)
		{
			int index = text.IndexOf(separator, System.StringComparison.Ordinal);
			if (index < 0)
				return string.Empty;
			return after ? text.Substring(index + separator.Length) : text.Substring(0, index);
		}
	}
}
