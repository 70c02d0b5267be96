// Stand-in for UFPS: item types and the component that names an object's item type.
using UnityEngine;

/// <summary>
/// A kind of item.
/// </summary>
public class vp_ItemType : ScriptableObject
{
}

/// <summary>
/// A kind of item that holds units (ammunition) up to Capacity.
/// </summary>
public class vp_UnitBankType : vp_ItemType
{
	public int Capacity;
}

/// <summary>
/// Names the item type an object (a weapon) stands for.
/// </summary>
public class vp_ItemIdentifier : MonoBehaviour
{
	public vp_ItemType Type;
}
