/// <summary>
/// How a UI screen shows and hides, stored as an int in the host FSM's "TweenType" variable.
/// </summary>
public enum TweenType
{
	/// <summary>
	/// The screen's own child tweeners, played through UITweenSpecial.
	/// </summary>
	Special,
	/// <summary>
	/// Panel alpha fades between 0 and 1.
	/// </summary>
	Alpha,
	/// <summary>
	/// Scale grows from zero or shrinks to zero.
	/// </summary>
	Scale
}
