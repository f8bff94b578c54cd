using UnityEngine;

/// <summary>
/// Music on or off, saved in PlayerPrefs; plays or stops the music's AudioSource.
/// </summary>
public class MusicController
{
	private AudioSource _asMusic;

	public MusicController(AudioSource _source)
	{
		_asMusic = _source;
		playOrStop();
	}

	public bool IsEnableMusic()
	{
		return PlayerPrefs.GetInt("music", 1) == 1;
	}

	public void ChangeMusicState()
	{
		PlayerPrefs.SetInt("music", IsEnableMusic() ? 0 : 1);
		playOrStop();
	}

	private void playOrStop()
	{
		if (IsEnableMusic())
			_asMusic.Play();
		else
			_asMusic.Stop();
	}
}
