/*
 * Shows an instruction page whose text comes from the config text entry _iTextId, with a back
 * button and a center panel that both animate in and out as registered elements.
 */
using System;
using UnityEngine;

[Serializable]
public class InstructionComponents
{
	public GameObject _goBtnBack;
	public GameObject _goUnvCenter;
	public GameObject _goFntInstructions;
}

public class SceneInstruction : Scene
{
	public InstructionComponents _components;
	/// <summary>
	/// Text entry used for both the font size and the string; it is read once in Init, so changing
	/// it later does not update the label.
	/// </summary>
	public int _iTextId = 3;

	private ButtonFuncion				_scrBtnBack;
	private UniversalAVComponents		_scrUnvCenter;
	private EasyFontTextMesh			_fntInstruction;
	
	public override void Init(AppController _controller)
	{
		base.Init(_controller);
		initVars();
		initComponents();
		initScripts();
		setTexts();
	}
	
	private void initVars()
	{
		SetReverseAnimation(false);
	}
	
	private void initComponents()
	{
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		_scrUnvCenter = _components._goUnvCenter.GetComponent<UniversalAVComponents>();
		_fntInstruction = _components._goFntInstructions.GetComponent<EasyFontTextMesh>();
	}
	
	private void initScripts()
	{
		_scrBtnBack.Init();
		_scrUnvCenter.Init();

		RegisterAnimationElement(_scrUnvCenter);
		RegisterAnimationElement(_scrBtnBack);
		
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}

	private void setTexts()
	{
		_fntInstruction.Size = _appController.GetConfigTexts().getTextHeight(_iTextId);
		_fntInstruction.Text = _appController.GetConfigTexts().getString(_iTextId);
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
