namespace AnimationOrTween
{
/// <summary>
/// Disable condition controls what happens when a tween completes.
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Values match Direction: -1 after reverse, 1 after forward, 0 never.
	/// </summary>
	DisableAfterReverse	= -1,
	DoNotDisable		= 0,
	DisableAfterForward	= 1,
}
}
