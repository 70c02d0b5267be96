/// <summary>
/// Answer of a popup, stored as an int by the popup FSM: OK (confirm or Buy), Cancel (close) and
/// Done (the second choice, such as Free, or the end of the activity indicator).
/// </summary>
public enum UIPopupResult
{
	OK = 0,
	Cancel = 1,
	Done = 2
}
