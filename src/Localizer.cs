using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CsvHelper;
using UnityEngine;

/// <summary>
/// The game's texts by key, from the localization table in StreamingAssets, read once.
/// </summary>
public static class Localizer
{
	private static Dictionary<string, string> texts;

	/// <summary>
	/// An unknown key gives the key back.
	/// </summary>
	public static string Text(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			using (var csv = new CsvReader(new StreamReader(Path.Combine(Application.streamingAssetsPath, "Localization.csv")), CultureInfo.InvariantCulture))
			{
				csv.Read();
				csv.ReadHeader();
				while (csv.Read())
				{
					texts[csv.GetField("key")] = csv.GetField("text");
				}
			}
		}
		return key != null && texts.TryGetValue(key, out string text) ? text : key;
	}
}
