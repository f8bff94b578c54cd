/*
 * Base class for code-driven animations that tracks only whether one is playing or stopped;
 * subclasses override Init, Play, Stop and Skip.
 */
using UnityEngine;

public class ScriptAnimations : MonoBehaviour
{
	private enum eAnimationState
	{
		_eInit,
		_ePlaying,
		_eStop,
	}

	/// <summary>
	/// Starts as _eInit, the enum's zero value, so both IsPlaying and IsStoped return false before
	/// the first Play or Stop.
	/// </summary>
	private eAnimationState _eActualState;

	public virtual void Init()
	{
	}

	public virtual void Init(string[] _sParams)
	{
	}
	
	private void setAnimationState(eAnimationState _eNewState)
	{
		_eActualState = _eNewState;
	}
	
	public virtual void Play()
	{
		setAnimationState(eAnimationState._ePlaying);
	}
	
	public virtual void Stop()
	{
		setAnimationState(eAnimationState._eStop);
	}

	public virtual void Skip()
	{
	}

	public bool IsPlaying() { return _eActualState == eAnimationState._ePlaying; }
	public bool IsStoped() { return _eActualState == eAnimationState._eStop; }
}
