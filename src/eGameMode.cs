/// <summary>
/// Level modes, undef 0 to escape 5; these numbers offset goal text ids.
/// </summary>
public enum eGameMode
{
	undef,
	time,
	moves,
	block,
	downfall,
	escape,
}
