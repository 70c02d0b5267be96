/// <summary>
/// What a PersistentCoroutine timer does once it has fired.
/// </summary>
public enum PCTType
{
	/// <summary>
	/// Stops and waits, idle, until Start or Restart runs it again.
	/// </summary>
	Idle,
	/// <summary>
	/// Closes itself; the handle cannot be used again.
	/// </summary>
	Once
}
