/*
 * Plays whole levels through Play and checks the board's rules by what appears on screen and in
 * Game's fields. The tests cover these rules: a swap costs a move and scores, the clock counts
 * down, goal counters end a level at zero, a line of four leaves a bomb, the rules window blocks
 * input, and a board with no swap left is dealt again. The tests read Game fields such as _iBoard,
 * _bBlocks and _iTotalRunningExplosion directly, so renaming those fields breaks them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
	[Fact]
	public void MovesLevelSwapScoresAndTheLastMoveEndsIt()
	{
		Play play = new Play();
		play.StartLevel(1);
		Assert.Empty(play._host.Find("WinGoal"));
		// These two taps make no line: no explosion starts, a second later the board is as it was,
		// and no move is spent (still 15).
		string sBoard = play.Do("click r0c0", "click r0c1");
		Assert.Equal(0, play.Board._iTotalRunningExplosion);
		Assert.Equal(sBoard, play.Do("wait 1"));
		Assert.Equal("15", play.Text("Moves"));

		Assert.True(play.Swap());
		play.Do("wait 0.5");
		Assert.Equal("14", play.Text("Moves"));
		// At least 30 points, at 10 per exploded jewel for a line of three.
		Assert.True(play.Scenes._scrGame.getScore() >= 30);
		Assert.True(play.Find("StarBar").GetComponent<tk2dTiledSprite>().dimensions.x > 0);
		Assert.DoesNotContain(Game.EMPTY, play.Board._iBoard.Cast<int>());
		ParticleSystem[] stars = new[] { "StarEffect1", "StarEffect2", "StarEffect3" }.Select(s => play.Find(s).GetComponent<ParticleSystem>()).ToArray();
		Assert.DoesNotContain(stars, p => p.isPlaying);
		// Level 1 shows 150 as its goal and awards stars at 300 and 450. A score of 30 or more
		// plus 300 lands past the second star but short of the third.
		play.Scenes._scrGame.incScore(300);
		play.Settle();
		Assert.Equal(new[] { true, true, false }, stars.Select(p => p.isPlaying));

		play.PlayAllMoves();
		Assert.StartsWith("== SceneGameOver ==", play._sScreen);
		Assert.Equal(0, play.Scenes._scrGame.getRemainingMoves());
	}

	[Fact]
	public void TimeLevelClockCountsDownAndItsEndIsChecked()
	{
		Play play = new Play();
		play.StartLevel(6);
		// Level 6 starts at 88 s. After 2 s it reads 86, and 86.5 s more takes it past zero, so
		// the level ends lost.
		Assert.Equal("88", play.Text("Time"));
		play.Do("wait 2");
		Assert.Equal("86", play.Text("Time"));
		play.Do("wait 86.5");
		Assert.StartsWith("== SceneGameOver ==", play._sScreen);
		Assert.False(play.Scenes._scrGameOver.IsWinLevel());
	}

	/// <summary>
	/// Each row holds the level, the cell the line goes through, the counter label's field, the
	/// count left after that line, and whether that count ends the level.
	/// </summary>
	[Theory]
	[InlineData(7, 5, 0, "_goModeLblBlocksBlocks", "2", false)]
	[InlineData(9, 6, 2, "_goModeLblDownfallFalls", "0", true)]
	[InlineData(10, 2, 1, "_goModeLblEscapeEscp", "0", true)]
	public void GoalCounterFallsAndZeroEndsTheLevel(int _iLevelId, int r, int c, string _sLabel, string _sLeft, bool _bEnds)
	{
		Play play = new Play();
		play.StartLevel(_iLevelId);
		play.Pattern();
		if (_iLevelId == 9)
			play.Board._iBoard[r - 1, c] = Game.DOWNFALL;
		play.Line(r, c);
		play.Settle();
		// The label is found by reflection on the field name, so this depends on
		// SceneGameComponents keeping that name.
		GameObject label = (GameObject)typeof(SceneGameComponents).GetField(_sLabel).GetValue(play.Scenes._scrGame._components);
		Assert.Equal(_sLeft, label.GetComponent<EasyFontTextMesh>().Text);
		Assert.Equal(_bEnds, play._sScreen.StartsWith("== SceneGameOver =="));
	}

	[Fact]
	public void LineOfFourLeavesABombThatClearsItsRowAndColumn()
	{
		Play play = new Play();
		play.StartLevel(1);
		play.Pattern();
		// Two 6s at (0,0) and (0,1) plus the line through (0,2) make four in a row. The bomb lands
		// at (0,3) as BOMB + 6, keeping its colour, and the screen shows a 6 among the letters of
		// row 0.
		play.Board._iBoard[0, 0] = play.Board._iBoard[0, 1] = 6;
		play.Line(0, 2);
		play.Settle();
		Assert.Equal(Game.BOMB + 6, play.Board._iBoard[0, 3]);
		Assert.Matches("\n  [a-e]{3}6[a-e]{3}\n", play._sScreen);

		Transform camera = play._host._app._scrShakeCamera.transform;
		Vector3 v3Place = camera.position;
		play.Pattern();
		play.Board._iBoard[0, 3] = Game.BOMB + 6;
		play.Board._iBoard[0, 1] = play.Board._iBoard[1, 2] = 6;
		play.Do("click r1c2", "click r0c2");
		// Swapping a 6 into (0,2) next to the bomb fires it at once, and 13 cells are exploding
		// together.
		Assert.Equal(13, play.Board._iTotalRunningExplosion);
		play.Do("wait 0.1");
		// The blast moves the camera, which is back in its place once the board settles.
		Assert.NotEqual(v3Place, camera.position);
		play.Settle();
		Assert.Equal(v3Place, camera.position);
		Assert.False(play.Board.happyMomentBombExists());
	}

	[Fact]
	public void FinaleTurnsTheMovesLeftIntoBombsAndWins()
	{
		Play play = new Play();
		play.StartLevel(10);
		play.Scenes._scrGame.incScore(300);
		play.Pattern();
		play.Line(2, 1);
		play.Do("wait 6");
		Assert.Equal("0", play.Text("Moves"));
		// With no moves left the finale is still running, so either a bomb is waiting or pieces
		// are still moving.
		Assert.True(play.Board.happyMomentBombExists() || play.Moving);
		play.Do("wait 10");
		Assert.StartsWith("== SceneGameOver ==", play._sScreen);
		Assert.True(play.Scenes._scrGameOver.IsWinLevel());
	}

	[Fact]
	public void RulesWindowOpensOnAStillBoardAndClosingResumes()
	{
		Play play = new Play();
		play.StartLevel(1);
		play.Pattern();
		play.Line(3, 2);
		// While the line is still exploding, the rules button opens nothing.
		play.Do("click RulesMoves");
		Assert.Empty(play._host.Find("WinRules"));

		play.Settle();
		play.Pattern();
		string sScreen = play.Do("click RulesMoves");
		Assert.Contains("WinRules: Moves: every swap", sScreen);
		play.Line(3, 2);
		// With the rules window open, a line starts no explosion; closing the window lets the same
		// line explode.
		Assert.Equal(0, play.Board._iTotalRunningExplosion);

		play.Do("click WinRules");
		Assert.Empty(play._host.Find("WinRules"));
		play.Line(3, 2);
		Assert.True(play.Board._iTotalRunningExplosion > 0);
	}

	[Fact]
	public void BoardWithNoSwapLeftIsDealtAgainAtRest()
	{
		Play play = new Play();
		play.StartLevel(12);
		string[] sBoard = { "bdeebde", "badccaa", "fbb.fdb", "af...CD", "dee.dbb", "babddae", "dfbecff" };
		for (int r = 0; r < 7; r++)
			for (int c = 0; c < 7; c++)
			{
				// Letters map to colours 1 to 6 ('a' gives 1, 'f' gives 6), '.' maps to HOLE, and
				// capitals also set a block.
				play.Board._iBoard[r, c] = sBoard[r][c] == '.' ? Game.HOLE : char.ToLower(sBoard[r][c]) - 'a' + 1;
				play.Board._bBlocks[r, c] = char.IsUpper(sBoard[r][c]);
			}
		play.Do("click r2c1", "click r2c0");
		play.Settle();
		Assert.Equal("20", play.Text("RulesBlocks/Moves"));
		// Indexes are row-major, so 3 * 7 + 5 = 26 is row 3, column 5. The blocks keep their cells
		// through the new deal, and so does the hole at (3,3).
		Assert.Equal(new[] { 3 * 7 + 5, 3 * 7 + 6 }, play.Board._bBlocks.Cast<bool>().Select((b, i) => b ? i : -1).Where(i => i >= 0));
		Assert.Equal(Game.HOLE, play.Board._iBoard[3, 3]);
		Assert.True(play.Swap());
	}
}
