using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board. A cell holds 0 (empty), a jewel 1 to 6, a bomb 7 to 12 (its jewel plus BOMB), an
/// escaper, a downfall object or a hole; a block lies under a cell's jewel. Each step (explode,
/// fall) takes STEP seconds, counted by the _iTotal… fields. A board at rest always holds a swap
/// that makes a line, and the end is asked for once the shown score holds every point given.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Game : MonoBehaviour
{
	public const int EMPTY = 0, BOMB = 6, ESCAPER = 13, DOWNFALL = 14, HOLE = -1;
	private const string LETTERS = " abcdef123456@V";
	private const float STEP = 0.2f;
	private const int POINTS = 10;

	public int _iTotalRunningExplosion;
	public int _iTotalMovingJewels;
	public int _iTotalJewelWaitingToRespawn;
	public int[,] _iBoard;
	public bool[,] _bBlocks;

	private SceneGame _scene;
	private LevelConfig _configLevel;
	private GameObject[,] _goCells;
	private int _iRows, _iCols;
	private bool _bPaused, _bHappy, _bEnableDownfall, _bTimeChecked;
	private int _iSelected, _iLastMoved, _iBlocksDestroyed, _iHappyMoves, _iPoints;
	private float _fWait;
	private System.Action _nextStep;
	private HashSet<int> _hsExplode = new HashSet<int>();
	private Dictionary<int, int> _dBombs = new Dictionary<int, int>();

	public void startGame(string _sPath, SceneGame _scrScene)
	{
		_scene = _scrScene;
		_configLevel = _scene.getConfigManager().loadLevelWithPath(_sPath, false);
		build();
	}

	public void restart()
	{
		free();
		build();
	}

	public void free()
	{
		foreach (GameObject go in _goCells ?? new GameObject[0, 0])
			Destroy(go);
		_goCells = null;
	}

	public LevelConfig getLevelProp() { return _configLevel; }
	public void setEnableDownfall(bool _bEnable) { _bEnableDownfall = _bEnable; }
	public void pauseGame() { _bPaused = true; }
	public void playGame() { _bPaused = false; }

	public void show()
	{
		PlayShowAnim();
		playGame();
	}

	public void PlayShowAnim() { _scene._components._goUnvGameArea.GetComponent<UniversalAVComponents>().Show(); }
	public void PlayHideAnim() { _scene._components._goUnvGameArea.GetComponent<UniversalAVComponents>().Hide(); }

	public bool isAllBlocksDestroyed()
	{
		foreach (bool bBlock in _bBlocks)
			if (bBlock) return false;
		return true;
	}

	public bool happyMomentBombExists()
	{
		foreach (int iCell in _iBoard)
			if (isBomb(iCell)) return true;
		return false;
	}

	/// <summary>
	/// The finale: each move left turns a random jewel into a bomb, then every bomb goes off.
	/// </summary>
	public void playHappyMoment(int _iMoves)
	{
		_bHappy = true;
		_iHappyMoves = _iMoves;
		after(happyStep);
	}

	private void build()
	{
		_iRows = _configLevel._sRows.Length;
		_iCols = _configLevel._sRows[0].Length;
		_iBoard = new int[_iRows, _iCols];
		_bBlocks = new bool[_iRows, _iCols];
		_goCells = new GameObject[_iRows, _iCols];
		_bPaused = true;
		_bHappy = _bTimeChecked = false;
		_iSelected = -1;
		_iBlocksDestroyed = _iPoints = _iTotalRunningExplosion = _iTotalMovingJewels = _iTotalJewelWaitingToRespawn = 0;
		_nextStep = null;

		List<int> lTop = new List<int>();
		for (int r = 0; r < _iRows; r++)
			for (int c = 0; c < _iCols; c++)
			{
				char ch = _configLevel._sRows[r][c];
				_iBoard[r, c] = ch == '.' ? HOLE : ch == '@' ? ESCAPER : randomJewel(r, c);
				_bBlocks[r, c] = ch == '#';
				if (ch == '.')
					continue;
				if (r == 0)
					lTop.Add(c);

				GameObject go = _goCells[r, c] = new GameObject("r" + r + "c" + c);
				go.transform.parent = _scene._components._goUnvGameArea.transform;
				go.transform.localPosition = new Vector3(c * 0.5f, -r * 0.5f, 0);
				go.AddComponent<tk2dSprite>();
				Jewel jewel = go.AddComponent<Jewel>();
				jewel._scrGame = this;
				jewel._iRow = r;
				jewel._iCol = c;
			}

		if (_bEnableDownfall && lTop.Count > 0)
			_iBoard[0, lTop[Random.Range(0, lTop.Count)]] = newcomer();
		dealUntilSwap();
		refresh();
	}

	private int randomJewel(int r, int c)
	{
		int iJewel;
		do
			iJewel = Random.Range(1, _configLevel._iColors + 1);
		while ((c >= 2 && colour(r * _iCols + c - 1) == iJewel && colour(r * _iCols + c - 2) == iJewel)
			|| (r >= 2 && colour((r - 1) * _iCols + c) == iJewel && colour((r - 2) * _iCols + c) == iJewel));
		return iJewel;
	}

	/// <summary>The board's cell at an index, row * _iCols + column.</summary>
	private ref int at(int _iCell)
	{
		return ref _iBoard[_iCell / _iCols, _iCell % _iCols];
	}

	private int colour(int _iCell)
	{
		int iCell = at(_iCell);
		return iCell >= 1 && iCell <= 2 * BOMB ? (iCell - 1) % BOMB + 1 : 0;
	}

	private static bool isBomb(int _iCell) { return _iCell > BOMB && _iCell <= 2 * BOMB; }

	private void Update()
	{
		if (_goCells == null)
			return;

		if (_nextStep == null)
		{
			if (!_bTimeChecked && _scene.IsModeTime() && _scene.IsTimeUp())
				checkGameOver();
			return;
		}

		_fWait -= Time.deltaTime;
		if (_fWait > 0)
			return;

		System.Action step = _nextStep;
		_nextStep = null;
		step();
	}

	private void after(System.Action _step)
	{
		refresh();
		_fWait = STEP;
		_nextStep = _step;
	}

	private void checkGameOver()
	{
		if (_scene.getScore() < _iPoints)
		{
			_nextStep = checkGameOver;
			return;
		}
		_bTimeChecked = _scene.IsModeTime() && _scene.IsTimeUp();
		_scene.CheckGameOver();
	}

	/// <summary>
	/// A first tap selects; a tap on a neighbour swaps the two. A swap that makes no line swaps
	/// back and costs nothing.
	/// </summary>
	public void OnJewelTap(int r, int c)
	{
		if (_bPaused || _bHappy || !_scene.IsEnableControlls() || _nextStep != null)
			return;

		int iCell = r * _iCols + c, r0 = _iSelected / _iCols, c0 = _iSelected % _iCols;
		if (_iSelected < 0 || Mathf.Abs(r - r0) + Mathf.Abs(c - c0) != 1)
		{
			_iSelected = iCell;
			return;
		}

		_iSelected = -1;
		swap(r0, c0, r, c);
		_iLastMoved = iCell;
		if (!mark())
		{
			swap(r0, c0, r, c);
			return;
		}

		playSound(_scene._sounds._acSwap);
		_scene.updateMoves();
		explode();
	}

	private void swap(int r0, int c0, int r1, int c1)
	{
		int iCell = _iBoard[r0, c0];
		_iBoard[r0, c0] = _iBoard[r1, c1];
		_iBoard[r1, c1] = iCell;
	}

	/// <summary>
	/// Marks every line of three or more; a line of four or more leaves a bomb on the moved cell,
	/// or on its middle.
	/// </summary>
	private bool mark()
	{
		_hsExplode.Clear();
		_dBombs.Clear();
		for (int d = 0; d < 2; d++)
			for (int a = 0; a < (d == 0 ? _iRows : _iCols); a++)
			{
				int iLength = d == 0 ? _iCols : _iRows;
				for (int s = 0, e; s < iLength; s = e)
				{
					int iColour = colour(cellAt(d, a, s));
					for (e = s + 1; e < iLength && iColour != 0 && colour(cellAt(d, a, e)) == iColour; e++) ;
					if (iColour == 0 || e - s < 3)
						continue;

					int iBomb = cellAt(d, a, (s + e) / 2);
					for (int i = s; i < e; i++)
					{
						_hsExplode.Add(cellAt(d, a, i));
						if (cellAt(d, a, i) == _iLastMoved)
							iBomb = _iLastMoved;
					}
					if (e - s >= 4)
						_dBombs[iBomb] = iColour + BOMB;
				}
			}
		return _hsExplode.Count > 0;
	}

	private int cellAt(int _iDirection, int _iLine, int _iIndex)
	{
		return _iDirection == 0 ? _iLine * _iCols + _iIndex : _iIndex * _iCols + _iLine;
	}

	/// <summary>
	/// A bomb caught in the explosion adds its row and column and shakes the camera.
	/// </summary>
	private void explode()
	{
		Queue<int> qCells = new Queue<int>(_hsExplode);
		while (qCells.Count > 0)
		{
			int iCell = qCells.Dequeue(), r = iCell / _iCols, c = iCell % _iCols;
			if (!isBomb(at(iCell)))
				continue;

			_scene.ShakeCamera();
			for (int i = 0; i < _iRows * _iCols; i++)
				if ((i / _iCols == r || i % _iCols == c) && colour(i) != 0 && _hsExplode.Add(i))
					qCells.Enqueue(i);
		}

		_iTotalRunningExplosion = _hsExplode.Count;
		playSound(_scene._sounds._acExplosion);
		after(clear);
	}

	private void clear()
	{
		foreach (int iCell in _hsExplode)
		{
			int r = iCell / _iCols, c = iCell % _iCols;
			_scene.incScore(POINTS);
			_iPoints += POINTS;
			_iBoard[r, c] = EMPTY;
			if (_bBlocks[r, c])
			{
				_bBlocks[r, c] = false;
				_scene.updateBlocksCount(++_iBlocksDestroyed);
			}
		}

		foreach (int iCell in _hsExplode)
			foreach (int iNear in new[] { iCell - _iCols, iCell + _iCols, iCell % _iCols > 0 ? iCell - 1 : -1, iCell % _iCols < _iCols - 1 ? iCell + 1 : -1 })
				if (iNear >= 0 && iNear < _iRows * _iCols && at(iNear) == ESCAPER)
				{
					at(iNear) = EMPTY;
					_scene.updateEscapeCount(1);
				}

		foreach (KeyValuePair<int, int> bomb in _dBombs)
			at(bomb.Key) = bomb.Value;

		_iTotalRunningExplosion = 0;
		_iLastMoved = -1;
		fall();
	}

	/// <summary>
	/// Pieces fall past holes into the gaps of their column; new ones come in from the top.
	/// </summary>
	private void fall()
	{
		for (int c = 0; c < _iCols; c++)
		{
			List<int> lCells = new List<int>(), lPieces = new List<int>();
			for (int r = _iRows - 1; r >= 0; r--)
			{
				if (_iBoard[r, c] == HOLE)
					continue;
				lCells.Add(r);
				if (_iBoard[r, c] == EMPTY)
					continue;
				if (lPieces.Count != lCells.Count - 1)
					_iTotalMovingJewels++;
				lPieces.Add(_iBoard[r, c]);
			}

			for (int i = 0; i < lCells.Count; i++)
			{
				if (i >= lPieces.Count)
					_iTotalJewelWaitingToRespawn++;
				_iBoard[lCells[i], c] = i < lPieces.Count ? lPieces[i] : newcomer();
			}
		}
		after(settle);
	}

	private int newcomer()
	{
		if (!_bEnableDownfall)
			return Random.Range(1, _configLevel._iColors + 1);

		_bEnableDownfall = false;
		_scene.setDownfallProperty();
		return DOWNFALL;
	}

	/// <summary>
	/// A downfall object on the bottom row of its column leaves the board; new lines explode; a
	/// still board checks the game's end.
	/// </summary>
	private void settle()
	{
		_iTotalMovingJewels = _iTotalJewelWaitingToRespawn = 0;

		bool bLeft = false;
		for (int c = 0; c < _iCols; c++)
			for (int r = _iRows - 1; r >= 0; r--)
			{
				if (_iBoard[r, c] == HOLE)
					continue;
				if (_iBoard[r, c] == DOWNFALL)
				{
					_iBoard[r, c] = EMPTY;
					_scene._bDownfallObjWasDefined = false;
					_scene.updateDownfallsCount(1);
					bLeft = true;
				}
				break;
			}

		if (bLeft)
			fall();
		else if (mark())
			explode();
		else
		{
			dealUntilSwap();
			refresh();
			checkGameOver();
		}
	}

	/// <summary>
	/// While no swap of two neighbours makes a line, the plain jewels are dealt again in their
	/// cells, with no line.
	/// </summary>
	private void dealUntilSwap()
	{
		while (!swapExists())
			do
				for (int i = 0; i < _iRows * _iCols; i++)
					if (at(i) >= 1 && at(i) <= BOMB)
						at(i) = randomJewel(i / _iCols, i % _iCols);
			while (mark());
	}

	private bool swapExists()
	{
		for (int r = 0; r < _iRows; r++)
			for (int c = 0; c < _iCols; c++)
				foreach ((int r1, int c1) in new[] { (r + 1, c), (r, c + 1) })
				{
					if (r1 >= _iRows || c1 >= _iCols || _iBoard[r, c] == HOLE || _iBoard[r1, c1] == HOLE)
						continue;
					swap(r, c, r1, c1);
					bool bLine = mark();
					swap(r, c, r1, c1);
					if (bLine)
						return true;
				}
		return false;
	}

	private void happyStep()
	{
		List<int> lJewels = new List<int>();
		for (int i = 0; i < _iRows * _iCols; i++)
			if (at(i) >= 1 && at(i) <= BOMB)
				lJewels.Add(i);

		if (_iHappyMoves-- > 0)
		{
			if (lJewels.Count > 0)
			{
				int iCell = lJewels[Random.Range(0, lJewels.Count)];
				at(iCell) += BOMB;
			}
			_scene.updateMoves();
			after(happyStep);
			return;
		}

		_hsExplode.Clear();
		_dBombs.Clear();
		for (int i = 0; i < _iRows * _iCols; i++)
			if (isBomb(at(i)))
				_hsExplode.Add(i);

		if (_hsExplode.Count > 0)
			explode();
		else
			checkGameOver();
	}

	private void playSound(AudioClip _clip)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = _clip;
		source.Play();
	}

	/// <summary>
	/// Each cell shows its piece's letter; a jewel on a block shows in capitals.
	/// </summary>
	private void refresh()
	{
		for (int r = 0; r < _iRows; r++)
			for (int c = 0; c < _iCols; c++)
				if (_goCells[r, c] != null)
				{
					char ch = LETTERS[_iBoard[r, c]];
					_goCells[r, c].GetComponent<tk2dSprite>().SetSprite("SPR_jewel/" + (_bBlocks[r, c] ? char.ToUpper(ch) : ch));
				}
	}
}
