namespace AnimationOrTween
{
/// <summary>
/// Instruct it when to play the tween.
/// </summary>

public enum Trigger
{
	/// <summary>
	/// Values count from 0 in declaration order, so inserting a member shifts the numbers after it.
	/// </summary>
	OnClick,
	OnHover,
	OnPress,

	OnHoverTrue,
	OnHoverFalse,
	OnPressTrue,
	OnPressFalse,

	OnActivate,
	OnActivateTrue,
	OnActivateFalse,
	
	OnDoubleClick,
	OnSelect,
	
	OnSelectTrue,
	OnSelectFalse,
}
}
