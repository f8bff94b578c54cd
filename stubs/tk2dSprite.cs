// Stand-in for 2D Toolkit's tk2dSprite: keeps the name of the sprite it shows and its scale.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
	public Vector3 scale = Vector3.one;

	public void SetSprite(string _sName)
	{
		spriteName = _sName;
	}
}
