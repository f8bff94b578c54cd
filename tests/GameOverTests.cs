/*
 * Checks the screens around a game through Play. Pausing freezes the board, and resuming or
 * restarting restores it. The game-over screen counts up the score, shows the best score and
 * stars, and opens the next level after a win. Its two buttons act differently on a win and a
 * loss. The level's end shakes the camera, and the reported score equals every exploded jewel at
 * 10 points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests
{
	[Fact]
	public void PauseStopsTheBoardAndBackOrRestartResume()
	{
		Play play = new Play();
		play.StartLevel(1);
		play.Swap();
		int iScore = play.Scenes._scrGame.getScore();
		string sScreen = play.Do("click BtnPause");
		Assert.StartsWith("== ScenePause ==", sScreen);
		// The pause screen replaces the game in the screen dump.
		Assert.DoesNotContain("== SceneGame ==", sScreen);
		play.Pattern();
		play.Board._iBoard[3, 2] = play.Board._iBoard[3, 4] = play.Board._iBoard[4, 3] = 6;
		// These taps go straight to the board, yet nothing explodes while the game is paused.
		play.Board.OnJewelTap(4, 3);
		play.Board.OnJewelTap(3, 3);
		Assert.Equal(0, play.Board._iTotalRunningExplosion);

		Assert.StartsWith("== SceneInstructions ==", play.Do("click BtnInstructions"));
		// Back from instructions returns to pause, the screen it was opened from.
		Assert.StartsWith("== ScenePause ==", play.Do("click BtnBack"));

		// Leaving pause keeps the score and the 14 moves left.
		play.Do("click BtnBack", "wait 0.3");
		Assert.Equal(iScore, play.Scenes._scrGame.getScore());
		Assert.Equal("14", play.Text("Moves"));
		Assert.True(play.Swap());

		sScreen = play.Do("click BtnPause", "click BtnRestart", "wait 0.1");
		// A restart shows the goal window again and resets the score to 0 and the moves to 15.
		Assert.Contains("WinGoal: Score 150 points", sScreen);
		Assert.Contains("Score: 0", sScreen);
		Assert.Contains("Moves: 15", sScreen);
	}

	[Fact]
	public void WinShowsTheResultOpensTheNextLevelAndRestartsOrGoesOn()
	{
		Play play = new Play();
		play.StartLevel(1);
		play.PlayAllMoves();
		Assert.StartsWith("== SceneGameOver ==", play._sScreen);
		Assert.Contains("Level: Level 1", play._sScreen);
		// The score starts at 0 and counts up; after 3 s it reads the saved total.
		Assert.Contains("Score: Score / 0", play._sScreen);
		int iScore = Data.LoadLevelScore(1);
		// Stars follow the level's 300 and 450 marks; for example, 320 points earn 2.
		int iStars = iScore >= 450 ? 3 : iScore >= 300 ? 2 : 1;
		string sScreen = play.Do("wait 3");
		Assert.Contains("Score: Score / " + iScore, sScreen);
		Assert.Contains("BestScore: Best score / " + iScore, sScreen);
		Assert.Equal(iStars, sScreen.Split('\n').Count(s => s.EndsWith("SPR_stars/0")));
		// Winning level 1 gives level 2 a saved score above zero, which opens it.
		Assert.True(Data.LoadLevelScore(2) > 0);

		sScreen = play.Do("click BtnRestartOrHome");
		Assert.StartsWith("== SceneGame ==", sScreen);
		Assert.Contains("Moves: 15", sScreen);
		play.Do("click WinGoal", "wait 0.3");
		play.PlayAllMoves();
		// After a win the arrow shows, next opens the level 2 preview, and the list shows level 2
		// open.
		Assert.Contains("[BtnNextOrRestart] IMG_buttonArrow", play._sScreen);
		Assert.Contains("Title: Level 2", play.Do("click BtnNextOrRestart"));
		Assert.Contains("[Level2] SPR_level/open", play.Do("click BtnBack"));
	}

	[Fact]
	public void LoseShowsNoStarKeepsTheBestAndRestartsOrGoesHome()
	{
		Play play = new Play();
		// A best of 5000 is saved first, so this game's score does not replace it.
		Data.SaveLevelScore(58, "5000", 3);
		play.StartLevel(58);
		play.PlayAllMoves();
		Assert.False(play.Scenes._scrGameOver.IsWinLevel());
		string sScreen = play.Do("wait 3");
		// On a loss all three star sprites end in /1, while each earned star on a win ends in /0.
		Assert.Equal(3, sScreen.Split('\n').Count(s => s.EndsWith("SPR_stars/1")));
		Assert.Contains("BestScore: Best score / 5000", sScreen);
		Assert.Equal(5000, Data.LoadLevelScore(58));

		// On a loss nextOrRestart restarts level 58, which has 13 moves.
		sScreen = play.Do("click BtnNextOrRestart");
		Assert.Contains("Moves: 13", sScreen);
		Assert.Contains("WinGoal:", sScreen);
		play.Do("click WinGoal", "wait 0.3");
		play.PlayAllMoves();
		Assert.StartsWith("== SceneMenu ==", play.Do("click BtnRestartOrHome"));
	}

	[Fact]
	public void EndOfLevelShakesTheCameraAndItReturns()
	{
		Play play = new Play();
		Transform camera = play._host._app._scrShakeCamera.transform;
		camera.position = new Vector3(4, 3, -10);
		camera.gameObject.SendMessage("Start");
		Vector3 v3Place = camera.position;
		play.StartLevel(10);
		play.Pattern();
		play.Line(2, 1);
		while (!play.Scenes._scrGameOver.gameObject.activeSelf)
			play.Do("wait 0.1");
		Vector3[] v3Offsets = Enumerable.Range(0, 6).Select(i => { play.Do("wait 0.03"); return camera.position - v3Place; }).ToArray();
		// Every shake offset stays within 1.1 on x and y, never changes z, and swings both ways.
		Assert.All(v3Offsets, v => { Assert.InRange(v.x, -1.1f, 1.1f); Assert.InRange(v.y, -1.1f, 1.1f); Assert.Equal(0, v.z); });
		Assert.Contains(v3Offsets, v => v.x < 0);
		Assert.Contains(v3Offsets, v => v.x > 0);
		play.Do("wait 1");
		Assert.Equal(v3Place, camera.position);
	}

	[Theory]
	[InlineData(58, "IMG_buttonArrow")]
	[InlineData(59, "SPR_button/1")]
	public void NextArrowShowsOnlyWhileANextLevelExists(int _iLevelId, string _sSprite)
	{
		Play play = new Play();
		// For level 58, 58 + 1 = 59 < 60, so the arrow shows. For level 59, 59 + 1 = 60 is not
		// below 60, so the restart sprite shows instead.
		TmpData._iLevelId = _iLevelId;
		play.Scenes._scrGameOver.SetGameOverProperties(eGameMode.moves, true, 100, 1);
		Assert.Equal(_sSprite, play.Scenes._scrGameOver._components._goBtnNextOrRestart.GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void GameOverScoreIsEveryPointTheLevelGave()
	{
		Play play = new Play();
		play.StartLevel(6);
		// 87.5 s on the 88 s clock leaves half a second to make one line.
		play.Do("wait 87.5");
		play.Pattern();
		play.Line(3, 2);
		int iPoints = 0, iExploding = 0;
		while (!play.Scenes._scrGameOver.gameObject.activeSelf)
		{
			// Each new nonzero explosion count adds 10 points per jewel. For example, counts 3,
			// then 0, then 5 add 30 and then 50, giving 80.
			if (play.Board._iTotalRunningExplosion != iExploding && (iExploding = play.Board._iTotalRunningExplosion) > 0)
				iPoints += 10 * iExploding;
			play.Do("wait 0.03");
		}
		Assert.Contains("Score: Score / " + iPoints + "\n", play.Do("wait 3"));
		// The same total is what Data reports as level 6's score.
		Assert.Equal(iPoints, Data.LoadLevelScore(6));
	}
}
