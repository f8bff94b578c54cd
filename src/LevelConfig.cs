/// <summary>
/// One level: its mode, limits, star scores and board rows (o cell, . hole, # cell with a block
/// under its jewel, @ escaper).
/// </summary>
public class LevelConfig
{
	public bool _bModeTime;
	public bool _bModeDownfall;
	public bool _bModeEscape;
	public bool _bModeBlocks;
	public int _iSeconds;
	public int _iMoves;
	public int _iScoreMinimum;
	public int _iScoreMedium;
	public int _iScoreMaximum;
	public int _iBlocksCount;
	public int _iDownfallCount;
	public int _iEscaperCount;
	public int _iColors = 6;
	public string[] _sRows;

	/// <summary>
	/// The mode in the order SceneGame.setGameProperty checks the flags.
	/// </summary>
	public eGameMode getMode()
	{
		if (_bModeTime) return eGameMode.time;
		if (_bModeDownfall) return eGameMode.downfall;
		if (_bModeEscape) return eGameMode.escape;
		if (_bModeBlocks) return eGameMode.block;
		return eGameMode.moves;
	}
}
