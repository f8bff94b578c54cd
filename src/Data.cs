using UnityEngine;

/// <summary>
/// Best score and stars of each level, kept in PlayerPrefs; a score above 0 marks the level open.
/// </summary>
public static class Data
{
	public static int LoadLevelScore(int _iLevelId)
	{
		return int.Parse(PlayerPrefs.GetString("score_" + _iLevelId, "0"));
	}

	public static void SaveLevelScore(int _iLevelId, string _sScore, int _iStars)
	{
		PlayerPrefs.SetString("score_" + _iLevelId, _sScore);
		PlayerPrefs.SetInt("stars_" + _iLevelId, _iStars);
	}
}
