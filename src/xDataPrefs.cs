using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's typed save store over PlayerPrefs. A value may sit under an index (a section such as
/// "UserDocument" or "Items"), which prefixes its key as "index/key". Every value is kept as
/// invariant text, so it is read back as whatever type the caller asks for: bool, int, long,
/// string or DateTime.
/// </summary>
public static class xDataPrefs
{
	/// <summary>
	/// PlayerPrefs key of a key under an index; a null or empty index leaves the key as it is.
	/// </summary>
	private static string FullKey(string index, string key)
	{
		return string.IsNullOrEmpty(index) ? key : index + "/" + key;
	}

	public static void Set<T>(string key, T value)
	{
		Set<T>(null, key, value);
	}

	/// <summary>
	/// Stores the value; a boxed value is stored by its runtime type.
	/// </summary>
	public static void Set<T>(string index, string key, T value)
	{
		PlayerPrefs.SetString(FullKey(index, key), ToText(value));
		PlayerPrefs.Save();
	}

	public static T Get<T>(string key, T defaultValue)
	{
		return Get<T>(null, key, defaultValue);
	}

	/// <summary>
	/// The stored value converted to T, or defaultValue when the key is absent or its text does not
	/// convert.
	/// </summary>
	public static T Get<T>(string index, string key, T defaultValue)
	{
		string fullKey = FullKey(index, key);
		if (!PlayerPrefs.HasKey(fullKey))
		{
			return defaultValue;
		}
		object value;
		if (TryParse(PlayerPrefs.GetString(fullKey, null), typeof(T), out value))
		{
			return (T)value;
		}
		return defaultValue;
	}

	public static void Remove(string key)
	{
		Remove(null, key);
	}

	public static void Remove(string index, string key)
	{
		PlayerPrefs.DeleteKey(FullKey(index, key));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Text form of a value: DateTime as its binary form (which keeps its kind), everything else in
	/// the invariant culture.
	/// </summary>
	private static string ToText(object value)
	{
		if (value is DateTime)
		{
			return ((DateTime)value).ToBinary().ToString(CultureInfo.InvariantCulture);
		}
		return ((IConvertible)value).ToString(CultureInfo.InvariantCulture);
	}

	private static bool TryParse(string text, Type type, out object value)
	{
		value = null;
		if (text == null)
		{
			return false;
		}
		if (type == typeof(string))
		{
			value = text;
			return true;
		}
		try
		{
			if (type == typeof(DateTime))
			{
				value = DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
				return true;
			}
			value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			return true;
		}
		catch (FormatException)
		{
			return false;
		}
		catch (OverflowException)
		{
			return false;
		}
	}
}
