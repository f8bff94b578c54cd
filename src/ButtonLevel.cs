using UnityEngine;

/// <summary>
/// One level's button: open (level 1, or a stored score above 0) or locked. A tap on an open one
/// shows the level's preview.
/// </summary>
public class ButtonLevel : MonoBehaviour
{
	public int _iLevelId;

	private bool _bOpen;
	private tk2dSprite _tk2dSprite;

	public void Init()
	{
		_tk2dSprite = GetComponent<tk2dSprite>();
		Reload();
	}

	public void Reload()
	{
		_bOpen = _iLevelId == 1 || Data.LoadLevelScore(_iLevelId) > 0;
		_tk2dSprite.SetSprite(_bOpen ? "SPR_level/open" : "SPR_level/locked");
	}

	private void OnMouseUpAsButton()
	{
		if (_bOpen)
			FindObjectOfType<AppController>().GetSceneController().ShowLevel(_iLevelId);
	}
}
