using UnityEngine;

/// <summary>
/// One cell of the board: a tap hands its place to the Game.
/// </summary>
public class Jewel : MonoBehaviour
{
	public Game _scrGame;
	public int _iRow;
	public int _iCol;

	private void OnMouseDown()
	{
		_scrGame.OnJewelTap(_iRow, _iCol);
	}
}
