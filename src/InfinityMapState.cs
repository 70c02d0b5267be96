/// <summary>
/// Map node state for infinity mode, unlocked by GameManager.InfinityModeUnlocked.
/// </summary>
public class InfinityMapState : AbstractMapState
{
	protected override MapMode Mode {
		get {
			return MapMode.Infinity;
		}
	}

	public override void OnEnter ()
	{
		base.OnEnter();

		Unlock = GameManager.InfinityModeUnlocked;

		Finish();
	}
}
