using UnityEngine;

/// <summary>
/// Container for Tween-related enums.
/// </summary>

namespace AnimationOrTween
{
	// What to do by default if the 'enabled' flag gets disabled
	public enum EnableCondition
	{
		DoNothing,				// Do nothing if currently disabled
		EnableThenPlay,			// Re-enable the tween and play the animation
		IgnoreDisabledState,	// Ignore the tween's current enabled state
	}

	// What to do with the tween once the animation finishes
	public enum DisableCondition
	{
		/// <summary>
		/// The signs match Direction: -1 is Reverse, 1 is Forward, and 0 means neither.
		/// </summary>
		DisableAfterReverse = -1,	// The reverse animation will disable the tween
		DoNotDisable = 0,			// Do not disable the tween
		DisableAfterForward = 1,	// The forward animation will disable the tween
	}

	// Action to take if the target event gets triggered
	public enum Trigger
	{
		/// <summary>
		/// Unity stores enum fields by integer value, so append new triggers at the end; inserting
		/// one shifts the saved trigger of every later entry.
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

	// Direction in which to play the animation
	public enum Direction
	{
		Reverse = -1, // Play the animation in reverse
		Toggle = 0,	  // Toggle the animation
		Forward = 1,  // Play the animation forward
	}
}
