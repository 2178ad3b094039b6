using System;
using System.Collections.Generic;

/// <summary>
/// Typed reads from MiniJSON-shaped dictionaries. A missing key, a wrong type or a null dictionary
/// gives an empty container (a do-nothing action for an action), or null/default for single values.
/// </summary>
public static class DictionaryUtils
{
	public static object getObject(Dictionary<string, object> dict, string key)
	{
		object value;
		if (dict != null && dict.TryGetValue(key, out value))
			return value;
		return null;
	}

	public static Dictionary<string, object> getDictionary(Dictionary<string, object> dict, string key)
	{
		return getObject(dict, key) as Dictionary<string, object> ?? new Dictionary<string, object>();
	}

	public static List<object> getList(Dictionary<string, object> dict, string key)
	{
		return getObject(dict, key) as List<object> ?? new List<object>();
	}

	public static Action getSystemAction(Dictionary<string, object> dict, string key)
	{
		return getObject(dict, key) as Action ?? delegate { };
	}

	public static T getGenericObj<T>(Dictionary<string, object> dict, string key)
	{
		object value = getObject(dict, key);
		return value is T ? (T)value : default(T);
	}
}
