/// <summary>
/// Tells the rules of the level's mode; a tap on it resumes play.
/// </summary>
public class WindowTutorialController : WindowGoalController
{
	protected override int getFirstTextId()
	{
		return 30;
	}

	protected override void OnMouseUpAsButton()
	{
		_scrSceneGame.hideRules();
	}
}
