using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts from Resources/texts, a line each: id|height|text, with \n for a new line.
/// </summary>
public class ConfigTexts
{
	private Dictionary<int, string> _dTexts = new Dictionary<int, string>();
	private Dictionary<int, float> _dHeights = new Dictionary<int, float>();

	public ConfigTexts()
	{
		foreach (string sLine in Resources.Load<TextAsset>("texts").text.Split('\n'))
		{
			string[] sParts = sLine.TrimEnd('\r').Split('|');
			if (sParts.Length < 3)
				continue;

			int iId = int.Parse(sParts[0]);
			_dHeights[iId] = float.Parse(sParts[1], System.Globalization.CultureInfo.InvariantCulture);
			_dTexts[iId] = sParts[2].Replace("\\n", "\n");
		}
	}

	public string getString(int _iId) { return _dTexts[_iId]; }
	public float getTextHeight(int _iId) { return _dHeights[_iId]; }
}
