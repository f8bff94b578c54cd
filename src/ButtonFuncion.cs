using UnityEngine;

public enum eButtonFunction
{
	play,
	music,
	instructions,
	about,
	quit,
	menu,
	levels,
	back,
	startLevel,
	rules,
	pause,
	resume,
	restart,
	nextOrRestart,
	restartOrHome,
}

/// <summary>
/// A tappable button: press and release play their clip and sound, a click hands the button's
/// function to the SceneController.
/// </summary>
public class ButtonFuncion : UniversalAVComponents
{
	public eButtonFunction _eFunction;

	/// <summary>
	/// Buttons that no screen inits, such as the game's mode panels, init themselves.
	/// </summary>
	private void Awake()
	{
		Init();
	}

	private void OnMouseDown()
	{
		PlayAnimationClipComponent(_animations._acPressed);
		PlayAudioClipComponent(_sounds._acPressed);
	}

	private void OnMouseUp()
	{
		PlayAnimationClipComponent(_animations._acReleased);
		PlayAudioClipComponent(_sounds._acReleased);
	}

	private void OnMouseUpAsButton()
	{
		FindObjectOfType<AppController>().GetSceneController().OnButton(this);
	}

	public void ChangeButtonMusicSprite(bool _bEnable)
	{
		GetComponent<tk2dSprite>().SetSprite(_bEnable ? "SPR_music/0" : "SPR_music/1");
	}
}
