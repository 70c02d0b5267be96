/// <summary>
/// Map node state for fruit mode, unlocked by GameManager.FruitModeUnlocked.
/// </summary>
public class FruitMapState : AbstractMapState
{
	protected override MapMode Mode {
		get {
			return MapMode.Fruit;
		}
	}

	public override void OnEnter ()
	{
		base.OnEnter();

		Unlock = GameManager.FruitModeUnlocked;

		Finish();
	}
}
