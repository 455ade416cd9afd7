namespace AnimationOrTween
{
/// <summary>
/// Direction to play the tween in.
/// </summary>

public enum Direction
{
	/// <summary>
	/// The sign gives the direction; zero is Toggle.
	/// </summary>
	Reverse		= -1,
	Toggle		= 0,
	Forward		= 1,
}
}
