using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's manager, one per game scene: the named positions of the level, the live monsters,
/// the map being played, the player's weapon handler and the model names of the special monsters.
/// </summary>
public class GamingManager : MonoBehaviour
{
	/// <summary>
	/// The monsters whose model names other code checks.
	/// </summary>
	public enum SpecialNameType
	{
		Hostage,
		Truck,
		Shield,
	}

	public static GamingManager Instance { get; private set; }

	/// <summary>
	/// The level's positions object; when unassigned, the child named "Positions".
	/// </summary>
	public Transform positions;

	public string hostageModelName = "Hostage";
	public string truckModelName = "Truck";
	public string shieldModelName = "Shield";

	/// <summary>
	/// Every Transform under the positions object, by name; null when the level has none.
	/// </summary>
	public Dictionary<string, Transform> AllPositions;

	/// <summary>
	/// Live monsters by their GameObject; monsters add themselves on spawn and leave on death.
	/// </summary>
	public Dictionary<GameObject, MonsterInfo> AllLiveMonsters = new Dictionary<GameObject, MonsterInfo>();

	/// <summary>
	/// The map being played, taken from GameManager when the level starts.
	/// </summary>
	public GameMapModel CurrentPlayingMap;

	/// <summary>
	/// The player's weapon handler; when unassigned, the one under the player's event handler.
	/// </summary>
	public vp_FPWeaponHandler PlayerWeaponHandler;

	/// <summary>
	/// Model names of the special monsters, filled from the name fields at Awake.
	/// </summary>
	public Dictionary<SpecialNameType, string> SpecialModelName = new Dictionary<SpecialNameType, string>();

	/// <summary>
	/// A second manager in the scene removes itself.
	/// </summary>
	protected virtual void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(this);
			return;
		}
		Instance = this;

		SpecialModelName[SpecialNameType.Hostage] = hostageModelName;
		SpecialModelName[SpecialNameType.Truck] = truckModelName;
		SpecialModelName[SpecialNameType.Shield] = shieldModelName;

		CurrentPlayingMap = GameManager.CurrentPlayingGameMap;

		CollectPositions();
		FindPlayerWeaponHandler();
	}

	protected virtual void Start()
	{
		FindPlayerWeaponHandler();
	}

	protected virtual void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Maps the name of every Transform under the positions object (inactive ones too) to it; a
	/// repeated name keeps the first.
	/// </summary>
	private void CollectPositions()
	{
		Transform root = positions != null ? positions : transform.FindChild("Positions");
		if (root == null)
		{
			return;
		}
		Dictionary<string, Transform> all = new Dictionary<string, Transform>();
		Transform[] children = root.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < children.Length; i++)
		{
			if (children[i] != root && !all.ContainsKey(children[i].name))
			{
				all.Add(children[i].name, children[i]);
			}
		}
		AllPositions = all;
	}

	private void FindPlayerWeaponHandler()
	{
		if (PlayerWeaponHandler == null && FPSEventHandler.PlayerEventHandler != null)
		{
			PlayerWeaponHandler = FPSEventHandler.PlayerEventHandler.GetComponentInChildren<vp_FPWeaponHandler>();
		}
	}
}
