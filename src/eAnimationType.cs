/// <summary>
/// Kinds of animation; its only member has the value 0.
/// </summary>
public enum eAnimationType
{
	_eUnityAnimation,
}
