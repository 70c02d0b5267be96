using System;
using System.Collections.Generic;

/// <summary>
/// The arsenal: guns, allies and items, read once from the database ("Guns", "Allies" with their
/// "AllyProps" and "AllySkills", "Items") and brought up to the saved state through Init. Guns are
/// kept by weapon kind, one array per kind, so each kind is one weapon slot; allies take up to two
/// slots, numbered 1 and 2 in AllyModel.IdxEquiped.
/// </summary>
public class ItemsDataBase
{
	private const string GunsTable = "Guns";
	private const string AlliesTable = "Allies";
	private const string AllyPropsTable = "AllyProps";
	private const string AllySkillsTable = "AllySkills";
	private const string ItemsTable = "Items";

	/// <summary>
	/// The weapon slots, in the order GetEquipedGuns reports them.
	/// </summary>
	private static readonly ItemTypes[] WeaponSlots = { ItemTypes.PrimaryWeapon, ItemTypes.SecondaryWeapon, ItemTypes.RPG };

	private const int AllySlots = 2;

	private static ItemsDataBase instance;
	private static string loadedFrom;

	/// <summary>
	/// Goods by kind. The arrays are typed by their content (GunModel[], AllyModel[], ItemModel[]),
	/// so items[ItemTypes.Ally] may be cast to AllyModel[].
	/// </summary>
	public Dictionary<ItemTypes, BaseItemModel[]> items = new Dictionary<ItemTypes, BaseItemModel[]>();

	private readonly GunModel[] guns;
	private readonly AllyModel[] allies;
	private readonly ItemModel[] goods;

	/// <summary>
	/// Loaded from the database on first use, and again when the save folder
	/// (Application.persistentDataPath) changes, so the models hold that folder's saved state.
	/// </summary>
	public static ItemsDataBase Instance
	{
		get
		{
			if (instance == null || loadedFrom != UnityEngine.Application.persistentDataPath)
			{
				loadedFrom = UnityEngine.Application.persistentDataPath;
				instance = new ItemsDataBase();
			}
			return instance;
		}
	}

	private ItemsDataBase()
	{
		guns = DatabaseManager.GetAllByTable<GunModel>(GunsTable) ?? new GunModel[0];
		allies = DatabaseManager.GetAllByTable<AllyModel>(AlliesTable) ?? new AllyModel[0];
		goods = DatabaseManager.GetAllByTable<ItemModel>(ItemsTable) ?? new ItemModel[0];
		AllyProps[] props = DatabaseManager.GetAllByTable<AllyProps>(AllyPropsTable) ?? new AllyProps[0];
		AllySkills[] skills = DatabaseManager.GetAllByTable<AllySkills>(AllySkillsTable) ?? new AllySkills[0];

		foreach (GunModel gun in guns)
		{
			gun.Init();
		}
		foreach (AllyModel ally in allies)
		{
			int id = int.Parse(ally.ID);
			ally.AllyProp = Array.Find(props, p => p.ID == id);
			if (ally.AllyProp != null)
			{
				int skillID = ally.AllyProp.SkillID;
				ally.Skills = Array.Find(skills, s => s.ID == skillID);
			}
			// MaxLevel came from the table, so the saved level passes the setter's check.
			ally.Init();
		}
		foreach (ItemModel good in goods)
		{
			good.Init();
		}

		foreach (ItemTypes slot in WeaponSlots)
		{
			items[slot] = Array.FindAll(guns, g => g.Type == slot);
		}
		items[ItemTypes.Ally] = allies;
		items[ItemTypes.Item] = goods;
	}

	/// <summary>
	/// The gun with that id, or null.
	/// </summary>
	public GunModel GetGunByID(string id)
	{
		return Array.Find(guns, g => g.ID == id);
	}

	/// <summary>
	/// The ally with that id, or null.
	/// </summary>
	public AllyModel GetAlly(string id)
	{
		return Array.Find(allies, a => a.ID == id);
	}

	/// <summary>
	/// The item with that id (an ItemModel.ItemName), or null.
	/// </summary>
	public ItemModel GetItem(string id)
	{
		return Array.Find(goods, i => i.ID == id);
	}

	public AllyModel[] GetAllAllies()
	{
		return allies;
	}

	/// <summary>
	/// Equips or unequips a gun or an ally. A gun takes the slot of its kind and the other guns of
	/// that kind leave it. An ally takes the first free ally slot, or slot 2 from the ally holding
	/// it when both are taken; an equipped ally keeps its slot. Unequipping clears the slot.
	/// </summary>
	public void Equip(BaseItemModel item, bool equip = true)
	{
		GunModel gun = item as GunModel;
		if (gun != null)
		{
			if (equip)
			{
				foreach (GunModel other in guns)
				{
					if (other != gun && other.Type == gun.Type)
					{
						other.IsEquiped = false;
					}
				}
			}
			gun.IsEquiped = equip;
			return;
		}

		AllyModel ally = item as AllyModel;
		if (ally != null)
		{
			if (!equip)
			{
				ally.IdxEquiped = 0;
				return;
			}
			if (ally.IdxEquiped > 0)
			{
				return;
			}
			AllyModel[] equiped = GetEquipedAllies();
			int slot = Array.IndexOf(equiped, null);
			if (slot < 0)
			{
				slot = AllySlots - 1;
				equiped[slot].IdxEquiped = 0;
			}
			ally.IdxEquiped = slot + 1;
		}
	}

	/// <summary>
	/// The equipped gun of each weapon slot, in WeaponSlots order; null where none is equipped.
	/// </summary>
	public GunModel[] GetEquipedGuns()
	{
		GunModel[] equiped = new GunModel[WeaponSlots.Length];
		for (int i = 0; i < WeaponSlots.Length; i++)
		{
			ItemTypes slot = WeaponSlots[i];
			equiped[i] = Array.Find(guns, g => g.Type == slot && g.IsEquiped);
		}
		return equiped;
	}

	/// <summary>
	/// The ally of each ally slot (index 0 is slot 1); null where the slot is free.
	/// </summary>
	public AllyModel[] GetEquipedAllies()
	{
		AllyModel[] equiped = new AllyModel[AllySlots];
		foreach (AllyModel ally in allies)
		{
			int slot = ally.IdxEquiped - 1;
			if (slot >= 0 && slot < AllySlots && equiped[slot] == null)
			{
				equiped[slot] = ally;
			}
		}
		return equiped;
	}

	/// <summary>
	/// The gun that the player's current level unlocks, or null.
	/// </summary>
	public GunModel GetUnlockedGunOfPlayerLevel()
	{
		uint level = GameManager.PlayerLevel;
		return Array.Find(guns, g => g.UnlockLevel == level);
	}
}
