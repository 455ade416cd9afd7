namespace AnimationOrTween
{
/// <summary>
/// Enable condition controls what happens when a tween completes.
/// </summary>

public enum EnableCondition
{
	/// <summary>
	/// Zero is the default and does nothing.
	/// </summary>
	DoNothing		= 0,
	EnableThenPlay	= 1,
}
}
