using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using MiniJSON;

/// <summary>
/// A model backed by a MiniJSON-shaped dictionary (long/double numbers, List&lt;object&gt; arrays).
/// Getters never return null: a missing key reads as 0, "", false or an empty container.
/// </summary>
public class DataObject
{
	public Dictionary<string, object> data;

	public DataObject()
	{
		data = new Dictionary<string, object>();
		setDefaultValues();
	}

	/// <summary>
	/// The defaults are added first, then each parsed key overwrites its default.
	/// </summary>
	public DataObject(string json) : this()
	{
		updateData(Json.Deserialize(json) as Dictionary<string, object>);
	}

	/// <summary>
	/// Keeps the given dictionary itself (null becomes empty), then runs onCreated and buildData once.
	/// </summary>
	public static T create<T>(Dictionary<string, object> jData) where T : DataObject, new()
	{
		T obj = new T();
		obj.data = jData ?? new Dictionary<string, object>();
		obj.onCreated();
		obj.buildData();
		return obj;
	}

	protected virtual void setDefaultValues()
	{
	}

	protected virtual void onCreated()
	{
	}

	protected virtual void buildData()
	{
	}

	/// <summary>
	/// Merges key by key: given keys are overwritten, the others are kept.
	/// </summary>
	public void updateData(Dictionary<string, object> newData)
	{
		foreach (KeyValuePair<string, object> pair in newData)
			data[pair.Key] = pair.Value;
	}

	object getValue(string key)
	{
		object value;
		if (data != null && data.TryGetValue(key, out value))
			return value;
		return null;
	}

	static double toNumber(object value)
	{
		double number;
		if (value is string)
			return double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
		if (value is IConvertible)
			return Convert.ToDouble(value, CultureInfo.InvariantCulture);
		return 0;
	}

	public int getId()
	{
		return getInt("id");
	}

	public int getInt(string key)
	{
		return (int)toNumber(getValue(key));
	}

	public float getFloat(string key)
	{
		return (float)toNumber(getValue(key));
	}

	public bool getBool(string key)
	{
		object value = getValue(key);
		if (value is string)
			return (string)value == "1" || string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase);
		return toNumber(value) != 0;
	}

	public string getString(string key)
	{
		return CastUtils.getString(getValue(key));
	}

	public Color getColor(string key)
	{
		object value = getValue(key);
		return value is Color ? (Color)value : new Color();
	}

	public List<object> getList(string key)
	{
		return DictionaryUtils.getList(data, key);
	}

	public Dictionary<string, object> getDictionary(string key)
	{
		return DictionaryUtils.getDictionary(data, key);
	}

	/// <summary>
	/// Converts the stored value once and stores the result back, so adding to the returned list
	/// changes the data (and what ToJson writes).
	/// </summary>
	public List<string> getListString(string key)
	{
		List<string> list = getValue(key) as List<string>;
		if (list == null)
		{
			list = CastUtils.getListString(getValue(key));
			data[key] = list;
		}
		return list;
	}

	public List<int> getListInt(string key)
	{
		List<int> list = new List<int>();
		foreach (object value in getList(key))
			list.Add((int)toNumber(value));
		return list;
	}

	public string ToJson()
	{
		return Json.Serialize(data);
	}
}
