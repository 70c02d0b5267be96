/// <summary>
/// Kind of UI screen, stored as an int in the host FSM's "UIType" variable. The name builds the
/// global "ActiveUI/{type}" that holds the active screen of that kind.
/// </summary>
public enum UIType
{
	Major,
	Minor,
	Popup
}
