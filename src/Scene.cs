using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the screens: a screen not shown is inactive. Its registered elements show and hide in
/// registration order, each after the ones before it.
/// </summary>
public class Scene : MonoBehaviour
{
	protected AppController _appController;

	private List<AudioVideoComponent> _lElements = new List<AudioVideoComponent>();
	private float _fShowTime;
	private float _fHideTime;
	private bool _bReverse;
	private bool _bHiding;

	public virtual void Init(AppController _controller)
	{
		_appController = _controller;
		gameObject.SetActive(false);
	}

	public void Activate()
	{
		_bHiding = false;
		gameObject.SetActive(true);
	}

	public virtual void Show()
	{
		Activate();
	}

	/// <summary>
	/// Activates now and shows the elements after the delay, without the virtual Show.
	/// </summary>
	public virtual void ShowWithDealey(float _fDelay)
	{
		Activate();
		StartCoroutine(waitToShowElements(_fDelay));
	}

	/// <summary>
	/// Deactivates the screen once its elements are hidden, unless it is shown again meanwhile.
	/// </summary>
	public virtual void Hide()
	{
		_bHiding = true;
		StartCoroutine(waitToDeactivate());
	}

	public virtual void FreeMemory()
	{
	}

	public void SetShowTime(float _fTime) { _fShowTime = _fTime; }
	public void SetHideTime(float _fTime) { _fHideTime = _fTime; }
	public void SetReverseAnimation(bool _bValue) { _bReverse = _bValue; }
	public bool IsReverse() { return _bReverse; }

	public void RegisterAnimationElement(AudioVideoComponent _element)
	{
		_lElements.Add(_element);
	}

	public void AutoSetShowElementsDelay()
	{
		float fDelay = _fShowTime;
		foreach (AudioVideoComponent element in _lElements)
		{
			element.SetShowDelay(fDelay);
			fDelay += element.GetShowAnimationLenght();
		}
	}

	public void AutoSetHideElementsDelay(bool _bReverseOrder)
	{
		List<AudioVideoComponent> lElements = new List<AudioVideoComponent>(_lElements);
		if (_bReverseOrder)
			lElements.Reverse();

		float fDelay = _fHideTime;
		foreach (AudioVideoComponent element in lElements)
		{
			element.SetHideDelay(fDelay);
			fDelay += element.GetHideAnimationLenght();
		}
	}

	public void ShowAllElements()
	{
		foreach (AudioVideoComponent element in _lElements)
			element.ShowWithDelay();
	}

	public void HideAllElements()
	{
		foreach (AudioVideoComponent element in _lElements)
			element.HideWithDelay();
	}

	private IEnumerator waitToShowElements(float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);
		ShowAllElements();
	}

	private IEnumerator waitToDeactivate()
	{
		float fTime = 0;
		foreach (AudioVideoComponent element in _lElements)
			fTime = Mathf.Max(fTime, element._fHideDelay + element.GetHideAnimationLenght());

		if (fTime > 0)
			yield return new WaitForSeconds(fTime);

		if (_bHiding)
			gameObject.SetActive(false);
	}
}
