// Stand-in for NGUI: Localization, the localized text table.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The text table read from the text asset "Localization" (Resources/Localization.csv): a header
/// "KEY,&lt;language&gt;,..." and one row per key, quoted CSV fields allowed, "\n" in a field is a
/// line break. The language is kept in PlayerPrefs ("Language"); the first language column is
/// the default. An engine reset drops the table so it is read again.
/// </summary>
public static class Localization
{
	private static string[] s_Languages;
	private static Dictionary<string, string[]> s_Table;
	private static string s_Language;

	static Localization()
	{
		Engine.Resetting += Unload;
	}

	/// <summary>
	/// The selected language. Setting a new one saves it and sends OnLocalize through every UI root,
	/// so localized labels show it. A name without a column reads the first column.
	/// </summary>
	public static string language
	{
		get
		{
			if (s_Language == null)
			{
				Load();
				s_Language = PlayerPrefs.GetString("Language", s_Languages.Length > 0 ? s_Languages[0] : "English");
			}
			return s_Language;
		}
		set
		{
			if (value == language)
			{
				return;
			}
			s_Language = value;
			PlayerPrefs.SetString("Language", value);
			UIRoot.Broadcast("OnLocalize");
		}
	}

	/// <summary>The text of <paramref name="key"/> in the selected language (the first language where that cell is empty); the key itself when it has no row.</summary>
	public static string Get(string key)
	{
		Load();
		string[] row;
		if (key == null || !s_Table.TryGetValue(key, out row))
		{
			return key;
		}
		int column = Array.IndexOf(s_Languages, language);
		string text = column >= 0 && column < row.Length ? row[column] : null;
		if (string.IsNullOrEmpty(text) && row.Length > 0)
		{
			text = row[0];
		}
		return text ?? key;
	}

	/// <summary>The text of <paramref name="key"/> with its {0}, {1}... filled in.</summary>
	public static string Format(string key, params object[] parameters)
	{
		return string.Format(Get(key), parameters);
	}

	private static void Load()
	{
		if (s_Table != null)
		{
			return;
		}
		s_Table = new Dictionary<string, string[]>();
		s_Languages = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null)
		{
			return;
		}
		List<string[]> rows = ReadCsv(asset.text);
		for (int i = 0; i < rows.Count; i++)
		{
			string[] values = new string[rows[i].Length - 1];
			Array.Copy(rows[i], 1, values, 0, values.Length);
			if (i == 0)
			{
				s_Languages = values;
			}
			else if (rows[i][0].Length > 0)
			{
				s_Table[rows[i][0]] = values;
			}
		}
	}

	/// <summary>Splits CSV text into rows of fields; blank lines are skipped.</summary>
	private static List<string[]> ReadCsv(string text)
	{
		List<string[]> rows = new List<string[]>();
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i <= text.Length; i++)
		{
			char c = i < text.Length ? text[i] : '\n';
			if (quoted)
			{
				if (c != '"')
				{
					field.Append(c);
				}
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else
				{
					quoted = false;
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',' || c == '\n' || c == '\r')
			{
				fields.Add(field.ToString().Replace("\\n", "\n"));
				field.Length = 0;
				if (c != ',')
				{
					if (fields.Count > 1 || fields[0].Length > 0)
					{
						rows.Add(fields.ToArray());
					}
					fields.Clear();
				}
			}
			else if (c != '\uFEFF')
			{
				field.Append(c);
			}
		}
		return rows;
	}

	private static void Unload()
	{
		s_Table = null;
		s_Language = null;
	}
}
