using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Loose conversions of JSON and table values.
/// </summary>
public static class CastUtils
{
	/// <summary>
	/// Null gives "", numbers are written with the invariant culture.
	/// </summary>
	public static string getString(object value)
	{
		if (value == null)
			return string.Empty;
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A list of strings is returned as it is; any other list is copied element by element through
	/// getString; a string is read as a JSON list (a table row holds lists so); anything else gives an
	/// empty list.
	/// </summary>
	public static List<string> getListString(object value)
	{
		List<string> list = value as List<string>;
		if (list != null)
			return list;
		if (value is string)
			value = MiniJSON.Json.Deserialize((string)value);

		list = new List<string>();
		if (value is IEnumerable && !(value is string))
		{
			foreach (object item in (IEnumerable)value)
				list.Add(getString(item));
		}
		return list;
	}
}
