using UnityEngine;

/// <summary>
/// States the level's goal in its mode with its numbers; a tap on it starts play.
/// </summary>
public class WindowGoalController : MonoBehaviour
{
	protected SceneGame _scrSceneGame;
	private EasyFontTextMesh _fntText;

	public void init()
	{
		_scrSceneGame = GetComponentInParent<SceneGame>();
		_fntText = GetComponent<EasyFontTextMesh>();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The text of the mode (20 + the mode's number) takes {0} blocks, {1} downfalls, {2} escapers,
	/// {3} moves, {4} seconds and {5} the first star's score.
	/// </summary>
	public void Show(ConfigManager _configManager, LevelConfig _configLevel)
	{
		ConfigTexts texts = _scrSceneGame.getMainController().GetConfigTexts();
		int iTextId = getFirstTextId() + (int)_configLevel.getMode();

		_fntText.Size = texts.getTextHeight(iTextId);
		_fntText.Text = string.Format(texts.getString(iTextId), _configLevel._iBlocksCount, _configLevel._iDownfallCount,
			_configLevel._iEscaperCount, _configLevel._iMoves, _configLevel._iSeconds, _configLevel._iScoreMinimum);
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	protected virtual int getFirstTextId()
	{
		return 20;
	}

	protected virtual void OnMouseUpAsButton()
	{
		_scrSceneGame.HideGoal();
	}
}
