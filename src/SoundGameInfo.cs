using System;
using UnityEngine;

/// <summary>
/// The clips the board plays.
/// </summary>
[Serializable]
public class SoundGameInfo
{
	public AudioClip _acSwap;
	public AudioClip _acExplosion;
}
