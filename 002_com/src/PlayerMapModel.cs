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
	/// Stars earned on the map. Setting keeps the best result: a lower count than the saved one
	/// changes nothing. Values are clamped to 0..3.
	/// </summary>
	public int MapValue
	{
		get
		{
			return Mathf.Clamp(xDataPrefs.Get(GameManager.UserDocument, Key, 0), 0, MaxStars);
		}
		set
		{
			int stars = Mathf.Clamp(value, 0, MaxStars);
			if (stars > MapValue)
			{
				xDataPrefs.Set(GameManager.UserDocument, Key, stars);
			}
		}
	}

	private string Key
	{
		get { return "MapStars_" + mapID; }
	}
}
