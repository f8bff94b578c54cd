// Stand-in for Easy Font's EasyFontTextMesh: keeps the text it shows and its size.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text;
	public float Size;
}
