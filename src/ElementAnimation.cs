/*
 * Plays show, hide and press animations and sounds for a UI element through the Animation and
 * AudioSource that the RequireComponent attributes keep on the same GameObject. InitComponents
 * caches both components and turns off the audio source's playOnAwake. The cached fields are
 * assigned nowhere else, so it has to run before Show, Hide, Play, the one-argument play methods
 * or IsPlaying. The delayed variants start coroutines that wait the set delay and then call Show
 * or Hide, and the length getters let callers time their own steps to those clips.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class ElementAnimations
{
	public AnimationClip _acShow;
	public AnimationClip _acHide;
	public AnimationClip _acPressed;
	public AnimationClip _acReleased;
	public AnimationClip _acClicked;
}

[Serializable]
public class ElementSounds
{
	public AudioClip _acPressed;
	public AudioClip _acReleased;
	public AudioClip _acClicked;
}

[RequireComponent (typeof(Animation))]
[RequireComponent (typeof(AudioSource))]
public class AudioVideoComponent : MonoBehaviour
{
	public eAnimationType _eAnimationType;
	public ElementAnimations _animations;
	public ElementSounds _sounds;

	private Animation _animationSource;
	private AudioSource _audioSource;
	public float _fShowDelay = 1f;
	public float _fHideDelay = 1f;
	public bool _bManulShowDelay = false;
	public float _fShowDelayManual = 0.0f;

	public void SetShowDelay(float _fDelay) { _fShowDelay = _fDelay; }
	public void SetHideDelay(float _fDelay) { _fHideDelay = _fDelay; }

	public virtual void Show()
	{
		PlayAnimationClipComponent(_animations._acShow);
	}
	
	public virtual void Hide()
	{
		PlayAnimationClipComponent(_animations._acHide);
	}
	
	public virtual void ShowWithDelay()
	{
		StartCoroutine(WaitToShow());
	}
	
	public void HideWithDelay()
	{
		StartCoroutine(WaitToHide());
	}
	
	/// <summary>
	/// Waits _fShowDelay seconds as read when the coroutine first runs, so a later SetShowDelay
	/// call does not shorten a wait already started.
	/// </summary>
	public virtual IEnumerator WaitToShow()
	{
		yield return new WaitForSeconds(_fShowDelay);
		Show();
	}
	
	public virtual IEnumerator WaitToHide()
	{
		yield return new WaitForSeconds(_fHideDelay);
		Hide();
	}

	public virtual void Play()
	{
		_animationSource.clip = _animations._acPressed;
		_animationSource.Play();
	}

	public virtual void InitComponents()
	{
		// Unlike the overload below, this one always resets the type to _eUnityAnimation; both
		// skip playOnAwake when no AudioSource is found.
		_eAnimationType = eAnimationType._eUnityAnimation;
		_animationSource = GetComponent<Animation>();
		_audioSource = GetComponent<AudioSource>();
		if(_audioSource != null)
			_audioSource.playOnAwake = false;
	}

	public virtual void InitComponents(eAnimationType _eType)
	{
		_eAnimationType = _eType;
		_animationSource = GetComponent<Animation>();
		_audioSource = GetComponent<AudioSource>();
		if(_audioSource != null)
			_audioSource.playOnAwake = false;
	}

	public virtual void PlayAnimationClipComponent(AnimationClip _clip)
	{
		_animationSource.clip = _clip;
		_animationSource.Play();
	}

	public virtual void PlayScriptedAnimationClip(ScriptAnimations _clip)
	{
		_clip.Play();
	}
	
	public virtual void PlayAnimationClipComponent(Animation _source, AnimationClip _clip)
	{
		_source.clip = _clip;
		_source.Play();
	}
	
	public virtual void PlayAudioClipComponent(AudioClip _clip)
	{
		_audioSource.clip = _clip;
		_audioSource.Play();
	}
	
	public virtual void PlayAudioClipComponent(AudioSource _source, AudioClip _clip)
	{
		_source.clip = _clip;
		_source.Play();
	}

	/// <summary>
	/// With _bManulShowDelay set, the manual value wins over the clip length; for example 0.5 is
	/// returned even if _acShow runs 1.2 seconds.
	/// </summary>
	public float GetShowAnimationLenght() 
	{
		if(_bManulShowDelay)
			return _fShowDelayManual;

		return _animations._acShow.length;
	}

	public float GetHideAnimationLenght() { return _animations._acHide.length; }

	public bool IsPlaying() { return _animationSource.isPlaying; }
}
