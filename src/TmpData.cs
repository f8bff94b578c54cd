/// <summary>
/// The level chosen on the preview, read by the game and the game-over screen.
/// </summary>
public static class TmpData
{
	public static int _iLevelId;
	public static string _sLevelPath;
}
