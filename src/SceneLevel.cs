/*
 * Previews a single level before play: SetViewLevel records the chosen level in TmpData, sets the
 * title and hands the loaded level data to a QuickViewController on the same GameObject. Init has
 * to run first, since it finds that controller, initializes it with this scene, and registers the
 * back button, window and play button for show and hide animation.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneLevelComponents
{
	public GameObject _goBtnBack;
	public GameObject _goBtnPlay;
	public GameObject _goFntTitle;
	public GameObject _goUnvWindow;
}

public class SceneLevel : Scene
{
	public SceneLevelComponents _components;

	private ButtonFuncion				_scrBtnBack;
	private ButtonFuncion				_scrBtnPlay;
	private EasyFontTextMesh			_fntLevelTitle;
	private UniversalAVComponents		_scrUnvWindow;
	private QuickViewController			_scrQuickViewController;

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
		_scrQuickViewController = GetComponent<QuickViewController>();
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		_scrBtnPlay = _components._goBtnPlay.GetComponent<ButtonFuncion>();
		_fntLevelTitle = _components._goFntTitle.GetComponent<EasyFontTextMesh>();
		_scrUnvWindow = _components._goUnvWindow.GetComponent<UniversalAVComponents>();
	}
	
	private void initScripts()
	{
		_scrBtnBack.Init();
		_scrBtnPlay.Init();
		_scrUnvWindow.Init();
		_scrQuickViewController.Init(this);
		
		RegisterAnimationElement(_scrBtnBack);
		RegisterAnimationElement(_scrUnvWindow);
		RegisterAnimationElement(_scrBtnPlay);
		
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}
	
	public void SetViewLevel(int _iTmpLevel)
	{
		// The path stored here and the one passed to loadLevelWithPath are built the same way; for
		// level 12 both are Stage_00/_level_12, and the game over screen later reads the id from
		// TmpData._iLevelId.
		TmpData._iLevelId = _iTmpLevel;
		TmpData._sLevelPath = "Stage_00/_level_" + _iTmpLevel;

		reloadTitle(_iTmpLevel);

		_scrQuickViewController.Show(_appController.GetConfigManager().loadLevelWithPath("Stage_00/_level_" + _iTmpLevel, false));
	}
	
	private void reloadTitle(int _iLevelNum)
	{	
		_fntLevelTitle.Size = _appController.GetConfigTexts().getTextHeight(5);
		_fntLevelTitle.Text = _appController.GetConfigTexts().getString(5) + " " + _iLevelNum;
	}

	public override void Show()
	{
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
