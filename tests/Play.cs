using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, with a PlayerPrefs file of its own and a fixed seed, and
/// plays it through the host's commands.
/// </summary>
public class Play
{
	public Host _host;
	public string _sScreen;
	public string _sPrefs;

	public Play(string _sPrefsFile = null, int _iSeed = 1)
	{
		_sPrefs = PlayerPrefs.FilePath = _sPrefsFile ?? Path.GetTempFileName();
		Random.InitState(_iSeed);
		_host = new Host();
		_sScreen = _host.Screen();
	}

	public string Do(params string[] _sCommands)
	{
		foreach (string sCommand in _sCommands)
			_sScreen = _host.Command(sCommand);
		return _sScreen;
	}

	public GameObject Find(string _sName) { return _host.Find(_sName).Single(); }
	public string Text(string _sName) { return Find(_sName).GetComponent<EasyFontTextMesh>().Text; }
	public string Sprite(string _sName) { return Find(_sName).GetComponent<tk2dSprite>().spriteName; }
	public SceneController Scenes { get { return _host._app.GetSceneController(); } }
	public Game Board { get { return Scenes._scrGame.GetComponent<Game>(); } }
	public bool Moving { get { return Board._iTotalRunningExplosion + Board._iTotalMovingJewels + Board._iTotalJewelWaitingToRespawn > 0; } }

	/// <summary>From the menu to the level's game, the goal window tapped away.</summary>
	public void StartLevel(int _iLevelId)
	{
		if (_iLevelId > 1 && Data.LoadLevelScore(_iLevelId) <= 0)
			Data.SaveLevelScore(_iLevelId, "1", 0);
		Do("click BtnPlay", "click Level" + _iLevelId, "click BtnPlay", "click WinGoal", "wait 0.3");
	}

	/// <summary>Waits until the pieces and the shown score are still.</summary>
	public void Settle()
	{
		int iScore;
		do
		{
			iScore = Scenes._scrGame.getScore();
			Do("wait 0.2");
		}
		while (Moving || Scenes._scrGame.getScore() != iScore);
	}

	/// <summary>Taps neighbours, as a player trying, until a swap makes a line.</summary>
	public bool Swap()
	{
		int[,] board = Board._iBoard;
		for (int r = board.GetLength(0) - 1; r >= 0; r--)
			for (int c = 0; c < board.GetLength(1); c++)
				foreach ((int r1, int c1) in new[] { (r - 1, c), (r, c + 1) })
					if (r1 >= 0 && c1 < board.GetLength(1) && board[r, c] != Game.HOLE && board[r1, c1] != Game.HOLE)
					{
						Do("click r" + r + "c" + c, "click r" + r1 + "c" + c1);
						if (Board._iTotalRunningExplosion > 0)
						{
							Settle();
							return true;
						}
					}
		return false;
	}

	public void PlayAllMoves()
	{
		while (Scenes._scrGame.IsPossibleMoves() && Swap()) ;
		for (int i = 0; i < 200 && !Scenes._scrGameOver.gameObject.activeSelf; i++)
			Do("wait 0.1");
	}

	/// <summary>Jewels with no line, (r + 2c) % 5 + 1; holes and escapers stay.</summary>
	public void Pattern()
	{
		int[,] board = Board._iBoard;
		for (int r = 0; r < board.GetLength(0); r++)
			for (int c = 0; c < board.GetLength(1); c++)
				if (board[r, c] != Game.HOLE && board[r, c] != Game.ESCAPER)
					board[r, c] = (r + 2 * c) % 5 + 1;
	}

	/// <summary>A swap that makes a line of colour 6 on (r, c) to (r, c + 2).</summary>
	public void Line(int r, int c)
	{
		int iNear = r == Board._iBoard.GetLength(0) - 1 ? r - 1 : r + 1;
		Board._iBoard[r, c] = Board._iBoard[r, c + 2] = Board._iBoard[iNear, c + 1] = 6;
		Do("click r" + iNear + "c" + (c + 1), "click r" + r + "c" + (c + 1));
	}
}
