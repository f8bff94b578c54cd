/*
 * Drives the game through Play's host commands and checks the screen text it renders for level
 * select and the level preview, the scrolling pack line, and the settings of all 59 level files.
 * Each Play gets a new temporary PlayerPrefs file, so only level 1 is open unless a test saves a
 * score.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	[Fact]
	public void PlayShowsLevelOneOpenAndTheOthersLocked()
	{
		Play play = new Play();
		string sScreen = play.Do("click BtnPlay");
		Assert.StartsWith("== SceneSelectLevel ==", sScreen);
		Assert.Equal(59, sScreen.Split('\n').Count(s => s.StartsWith("  [Level")));
		Assert.Contains("[Level1] SPR_level/open", sScreen);
		// With no saved scores every level but the first is locked: 58 of the 59 rows show the
		// locked sprite.
		Assert.Equal(58, sScreen.Split('\n').Count(s => s.StartsWith("  [Level") && s.EndsWith("SPR_level/locked")));

		// Clicking a locked level leaves the screen as it was.
		Assert.Equal(sScreen, play.Do("click Level2"));
		Assert.StartsWith("== SceneMenu ==", play.Do("click BtnBack"));
	}

	[Fact]
	public void PreviewShowsTheLevelsTitleAndRows()
	{
		Play play = new Play();
		string sScreen = play.Do("click BtnPlay", "click Level1");
		Assert.StartsWith("== SceneLevel ==", sScreen);
		Assert.Contains("Title: Level 1", sScreen);
		Assert.Equal(7, sScreen.Split('\n').Count(s => s == "  ooooooo"));
		Assert.StartsWith("== SceneSelectLevel ==", play.Do("click BtnBack"));

		// Saving a score for level 4 opens it, but the cached screen still shows it locked; it
		// shows open only after going back to the menu and in again.
		Data.SaveLevelScore(4, "120", 1);
		Assert.Contains("[Level4] SPR_level/locked", play._sScreen);
		Assert.Contains("[Level4] SPR_level/open", play.Do("click BtnBack", "click BtnPlay"));
		sScreen = play.Do("click Level4");
		Assert.Contains("Title: Level 4", sScreen);
		Assert.Contains("  ..ooo..\n  .ooooo.\n  ooooooo\n", sScreen);
	}

	[Fact]
	public void PackLineHoldsItsNinePointsAndScrolls()
	{
		Play play = new Play();
		play.Do("click BtnPlay", "wait 0.1");
		LineRenderer line = play.Find("PackLine").GetComponent<LineRenderer>();
		Assert.Equal(9, line.positionCount);
		for (int i = 0; i < 9; i++)
			Assert.Equal(play.Find("Point" + (i + 1)).transform.position, line.GetPosition(i));

		Material material = play.Find("Line").GetComponent<MeshRenderer>().material;
		float fBefore = material.GetTextureOffset("_MainTex").x;
		play.Do("wait 1");
		// The texture offset falls by about 0.6 per second of waiting, checked to two decimal
		// places.
		Assert.Equal(fBefore - 0.6f, material.GetTextureOffset("_MainTex").x, 2);
	}

	[Fact]
	public void EveryLevelLoadsAndEveryModeAppears()
	{
		HashSet<eGameMode> hsModes = new HashSet<eGameMode>();
		for (int i = 1; i <= 59; i++)
		{
			LevelConfig level = new ConfigManager().loadLevelWithPath("Stage_00/_level_" + i, false);
			hsModes.Add(level.getMode());
			Assert.All(level._sRows, s => Assert.Equal(level._sRows[0].Length, s.Length));
			Assert.True(level._iScoreMinimum < level._iScoreMedium && level._iScoreMedium < level._iScoreMaximum);
			Assert.True(level._bModeTime ? level._iSeconds > 0 : level._iMoves > 0);
			// SceneGame divides the moves by the downfalls.
			if (level._bModeDownfall)
				Assert.InRange(level._iDownfallCount, 1, level._iMoves);
			Assert.True(!level._bModeBlocks || level._iBlocksCount > 0);
			Assert.True(!level._bModeEscape || level._iEscaperCount > 0);
		}
		// Across the 59 levels exactly five distinct modes appear.
		Assert.Equal(5, hsModes.Count);
	}
}
