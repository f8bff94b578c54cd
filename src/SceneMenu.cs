/*
 * Sets up the main menu: Init finds the ButtonFuncion on each of the play, music, instructions,
 * about and quit objects and the logo's UniversalAVComponents. It initializes them all, registers
 * all six for show and hide animation and computes their delays. Both show paths redraw the music
 * button from the music controller first, and Hide hides the registered elements before handing
 * over to the base scene.
 */
using System;
using UnityEngine;

/// <summary>
/// Inspector wiring for the menu; initComponents calls GetComponent on every field, so each one
/// must be assigned.
/// </summary>
[Serializable]
public class MenuComponents
{
	public GameObject _goUnvLogo;
	public GameObject _goBtnPlay;
	public GameObject _goBtnMusic;
	public GameObject _goBtnInstructions;
	public GameObject _goBtnAbout;
	public GameObject _goBtnQuit;
}

public class SceneMenu : Scene
{
	public MenuComponents _components;

	private ButtonFuncion				_scrBtnPlay;
	private ButtonFuncion				_scrBtnMusic;
	private ButtonFuncion				_scrBtnInstr;
	private ButtonFuncion				_scrBtnAbout;
	private ButtonFuncion				_scrBtnQuit;
	private UniversalAVComponents		_scrUnvLogo;
	
	public override void Init(AppController _controller)
	{
		base.Init(_controller);
		initVars();
		initComponents();
		initScripts();
	}
	
	private void initVars()
	{
		SetReverseAnimation(false);
	}
	
	private void initComponents()
	{
		_scrBtnPlay = _components._goBtnPlay.GetComponent<ButtonFuncion>();
		_scrBtnMusic = _components._goBtnMusic.GetComponent<ButtonFuncion>();
		_scrBtnInstr = _components._goBtnInstructions.GetComponent<ButtonFuncion>();
		_scrBtnAbout = _components._goBtnAbout.GetComponent<ButtonFuncion>();
		_scrBtnQuit = _components._goBtnQuit.GetComponent<ButtonFuncion>();
		_scrUnvLogo = _components._goUnvLogo.GetComponent<UniversalAVComponents>();
	}
	
	private void initScripts()
	{
		_scrBtnPlay.Init();
		_scrBtnMusic.Init();
		_scrBtnInstr.Init();
		_scrBtnAbout.Init();
		_scrBtnQuit.Init();
		_scrUnvLogo.Init();

		_scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());

		RegisterAnimationElement(_scrBtnPlay);
		RegisterAnimationElement(_scrBtnMusic);
		RegisterAnimationElement(_scrBtnInstr);
		RegisterAnimationElement(_scrBtnAbout);
		RegisterAnimationElement(_scrBtnQuit);
		RegisterAnimationElement(_scrUnvLogo);
		
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}

	private void reloadSoundButtonGraphics()
	{
		_scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());
	}

	public override void ShowWithDealey(float _fDelay)
	{
		reloadSoundButtonGraphics();
		base.ShowWithDealey(_fDelay);
	}
	
	public override void Show()
	{
		// Redrawn before Activate so the music sprite matches the current setting when the menu
		// appears.
		reloadSoundButtonGraphics();
		Activate();
		base.Show();
		ShowAllElements();
	}
	
	public override void Hide()
	{
		HideAllElements();
		base.Hide();
	}
}
