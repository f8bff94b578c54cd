using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays a level's board out as small sprites on the preview: cell, hole, block and escaper.
/// </summary>
public class QuickViewController : MonoBehaviour
{
	private SceneLevel _scrSceneLevel;
	private List<GameObject> _lSprites = new List<GameObject>();

	public void Init(SceneLevel _scene)
	{
		_scrSceneLevel = _scene;
	}

	public void Show(LevelConfig _configLevel)
	{
		foreach (GameObject go in _lSprites)
			Destroy(go);
		_lSprites.Clear();

		for (int r = 0; r < _configLevel._sRows.Length; r++)
		{
			for (int c = 0; c < _configLevel._sRows[r].Length; c++)
			{
				GameObject go = new GameObject("r" + r + "c" + c);
				go.transform.parent = _scrSceneLevel._components._goUnvWindow.transform;
				go.transform.localPosition = new Vector3(c * 0.25f, -r * 0.25f, 0);
				go.AddComponent<tk2dSprite>().SetSprite("SPR_quick/" + _configLevel._sRows[r][c]);
				_lSprites.Add(go);
			}
		}
	}
}
