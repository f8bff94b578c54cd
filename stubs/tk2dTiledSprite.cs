// Stand-in for 2D Toolkit's tk2dTiledSprite: keeps the size it is drawn at.
using UnityEngine;

public class tk2dTiledSprite : MonoBehaviour
{
	public Vector2 dimensions;
}
