// Stand-in for the in-app billing plug-in (IAPSKU): the store's product ids.
/// <summary>
/// Products sold through the store.
/// </summary>
public enum IAPSKU
{
	RecoverStamina,
	DiamondPack,
	GoldPack,
	VIP
}
