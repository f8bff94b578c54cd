/*
 * Shows the level grid: Init builds a ButtonLevel array in the same order as _goBtnLevels and
 * initializes every entry, while only the center panel and back button are registered for show and
 * hide animation. Each show calls Reload on all level buttons first, so they are refreshed before
 * the screen appears.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectLevelsComponenet
{
	public GameObject _goBtnBack;
	public GameObject _goUnvCenter;
	public GameObject[] _goBtnLevels;
}

public class SceneSelectLevel : Scene
{
	public SelectLevelsComponenet _components;

	private ButtonFuncion				_scrBtnBack;
	private ButtonLevel[] 				_scrBtnLevels;
	private UniversalAVComponents 		_scrUnvCenter;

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
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		
		// The array length follows the inspector list; an empty list gives an empty array, and
		// both loops over it do nothing.
		_scrBtnLevels = new ButtonLevel[_components._goBtnLevels.Length];
		for(int i = 0; i < _components._goBtnLevels.Length; i++)
		{
			_scrBtnLevels[i] = _components._goBtnLevels[i].GetComponent<ButtonLevel>();
		}
		
		_scrUnvCenter = _components._goUnvCenter.GetComponent<UniversalAVComponents>();
	}
	
	private void initScripts()
	{
		_scrBtnBack.Init();
		for(int i = 0; i < _scrBtnLevels.Length; i++)
		{
			_scrBtnLevels[i].Init();
		}
		_scrUnvCenter.Init();

		RegisterAnimationElement(_scrUnvCenter);
		RegisterAnimationElement(_scrBtnBack);
		
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}

	private void reloadContent()
	{
		for(int i = 0; i < _scrBtnLevels.Length; i++)
		{
			_scrBtnLevels[i].Reload();
		}
	}

	public override void Show()
	{
		reloadContent();
		Activate();
		base.Show();
		ShowAllElements();
	}

	public override void ShowWithDealey(float _fDelay)
	{
		reloadContent();
		base.ShowWithDealey(_fDelay);
	}
	
	public override void Hide()
	{
		HideAllElements();
		base.Hide();
	}
}
