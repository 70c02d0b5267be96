/// <summary>
/// Life-cycle states of a UI screen. The names are sent as the FSM events "UI/{STATE}", so they
/// stay upper case.
/// </summary>
public enum UIState
{
	START,
	STOP,
	AWAKE,
	SLEEP,
	SHOW,
	HIDE
}
