using UnityEngine;

/// <summary>
/// The player's saved result on one map: the stars earned there, 0 to 3, kept in the
/// "UserDocument" section under "MapStars_" plus the map id.
/// </summary>
public class PlayerMapModel
{
	private const int MaxStars = 3;

	private readonly string mapID;

	public PlayerMapModel(string id)
	{
		mapID = id;
	}

	/// <summary>
	/// Stars earned on the map, clamped to 0..3.
	/// </summary>
	public int MapValue
	{
		get
		{
			return Mathf.Clamp(xDataPrefs.Get(GameManager.UserDocument, Key, 0), 0, MaxStars);
		}
	}

	private string Key
	{
		get { return "MapStars_" + mapID; }
	}
}
