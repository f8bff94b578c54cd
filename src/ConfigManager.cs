using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a level file from Resources: "key values" lines (mode, moves, seconds, scores, downfalls,
/// colors), then the board rows. Blocks and escapers are counted from the rows.
/// </summary>
public class ConfigManager
{
	public LevelConfig loadLevelWithPath(string _sPath, bool _bFlag)
	{
		LevelConfig config = new LevelConfig();
		List<string> lRows = new List<string>();

		foreach (string sLine in Resources.Load<TextAsset>(_sPath).text.Split('\n'))
		{
			string[] s = sLine.Trim().Split(' ');
			switch (s[0])
			{
			case "": break;
			case "mode":
				config._bModeTime = s[1] == "time";
				config._bModeDownfall = s[1] == "downfall";
				config._bModeEscape = s[1] == "escape";
				config._bModeBlocks = s[1] == "blocks";
				break;
			case "moves":		config._iMoves = int.Parse(s[1]);			break;
			case "seconds":		config._iSeconds = int.Parse(s[1]);			break;
			case "downfalls":	config._iDownfallCount = int.Parse(s[1]);	break;
			case "colors":		config._iColors = int.Parse(s[1]);			break;
			case "scores":
				config._iScoreMinimum = int.Parse(s[1]);
				config._iScoreMedium = int.Parse(s[2]);
				config._iScoreMaximum = int.Parse(s[3]);
				break;
			default:
				lRows.Add(s[0]);
				config._iBlocksCount += s[0].Split('#').Length - 1;
				config._iEscaperCount += s[0].Split('@').Length - 1;
				break;
			}
		}

		config._sRows = lRows.ToArray();
		return config;
	}
}
