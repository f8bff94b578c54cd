/*
 * Builds the pause screen from objects assigned in the inspector. Init looks up each button's
 * ButtonFuncion and the logo's UniversalAVComponents, initializes them, registers all six for
 * element animation and sets their show and hide delays. The music button's sprite is set from the
 * music controller's state at init and again on each show, and Hide hides the registered elements
 * before the base scene hides.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds the scene objects wired up in the inspector; every field is dereferenced in
/// initComponents, so none may be left empty.
/// </summary>
[Serializable]
public class SceneGamePauseComponents
{
	public GameObject _goUnvLogo;
	public GameObject _goBtnRestart;
	public GameObject _goBtnMusic;
	public GameObject _goBtnInstructions;
	public GameObject _goBtnAbout;
	public GameObject _goBtnBack;
}

public class SceneGamePause : Scene
{
	public SceneGamePauseComponents _components;

	private ButtonFuncion 				_scrBtnRestart;
	private ButtonFuncion 				_scrBtnMusic;
	private ButtonFuncion 				_scrBtnInstr;
	private ButtonFuncion 				_scrBtnAbout;
	private ButtonFuncion 				_scrBtnBack;
	private UniversalAVComponents 		_scrUnvLogo;
	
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
		_scrBtnRestart = _components._goBtnRestart.GetComponent<ButtonFuncion>();
		_scrBtnMusic = _components._goBtnMusic.GetComponent<ButtonFuncion>();
		_scrBtnInstr = _components._goBtnInstructions.GetComponent<ButtonFuncion>();
		_scrBtnAbout = _components._goBtnAbout.GetComponent<ButtonFuncion>();
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		_scrUnvLogo = _components._goUnvLogo.GetComponent<UniversalAVComponents>();
	}
	
	private void initScripts()
	{
		_scrBtnRestart.Init();
		_scrBtnMusic.Init();
		_scrBtnInstr.Init();
		_scrBtnAbout.Init();
		_scrBtnBack.Init();
		_scrUnvLogo.Init();

		_scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());

		RegisterAnimationElement(_scrBtnRestart);
		RegisterAnimationElement(_scrBtnMusic);
		RegisterAnimationElement(_scrBtnInstr);
		RegisterAnimationElement(_scrBtnAbout);
		RegisterAnimationElement(_scrBtnBack);
		RegisterAnimationElement(_scrUnvLogo);
		
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}

	private void reloadSoundButtonGraphics()
	{
		_scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());
	}

	/// <summary>
	/// Refreshing before the base call keeps the sprite in step with a music setting changed while
	/// this screen was hidden.
	/// </summary>
	public override void ShowWithDealey(float _fDelay)
	{
		reloadSoundButtonGraphics();
		base.ShowWithDealey(_fDelay);
	}
	
	public override void Show()
	{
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
