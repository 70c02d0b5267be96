/// <summary>
/// The store detail actions: UIModelState forwards its buttons to the action the "FSM" state
/// runs now.
/// </summary>
public interface IModelState
{
	void Next();
	void Previous();
	void Equip(bool isEquiped);
	void Upgrade();
	void PurchaseWithCoins();
	void PurchaseWithDiamonds();
}
