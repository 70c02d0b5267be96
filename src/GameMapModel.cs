/// <summary>
/// Holds one map's settings, filled through its setters, and derives from them the player's
/// progress record, localized mission texts and whether the map and its mode are open. Unlock state
/// reads the chapter progress kept by GameManager, and the one-time trial flag is stored per map ID
/// in the "UserDocument" prefs.
/// </summary>
public class GameMapModel
{
    /// <summary>
    /// Defaults to 1; Unlock compares it against the chapter's current unlock index.
    /// </summary>
    private int unLockIndex = 1;
    private MapMode infinity;
    private LevelMode levelMode;
    private string chapter;
    private string id;
    private string scene;
    private string icon;
    private int branch;
    private string recommendGun;
    private ItemTypes forcibleWeapon;
    private int reward;
    private GameMissionType mission1;
    private int target1;
    private GameMissionType mission2;
    private int target2;
    private string chatKeys;
    private bool startAttack;
    public bool StartAttack
    {
        get 
        {
            return startAttack;
        }
    }

    public string StartAttackColumn
    {
        set
        {
            // Write-only entry for the raw text column; any text other than "true" or "false"
            // (case-insensitive, surrounding spaces allowed) leaves StartAttack false.
            bool.TryParse(value, out startAttack); 
        }
    }

    public MapMode Infinity
    {
        get
        {
            return infinity;
        }
        set
        {
            infinity = value;
        }
    }
    public LevelMode LevelMode
    {
        get
        {
            return levelMode;
        }
        set
        {
            levelMode = value;
        }
    }
    public string Chapter
    {
        get
        {
            return chapter;
        }
        set
        {
            chapter = value;
        }
    }
    public string ID
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public string Scene
    {
        get
        {
            return scene;
        }
        set
        {
            scene = value;
        }
    }
    public string Icon
    {

        get
        {
            return icon;
        }
        set
        {
            icon = value;
        }
    }
    public int UnLockIndex
    {
        get
        {
            return unLockIndex;
        }
        set
        {
            unLockIndex = value;
        }
    }
    public int Branch
    {
        get 
        {
            return branch;
        }
        set
        {
            branch = value;
        }
    }

    public string RecommendGun
    {
        get
        {
            return recommendGun;
        }
        set
        {
            // Stored without surrounding whitespace.
            recommendGun = value.Trim();
        }
    }
    public ItemTypes ForcibleWeapon
    {
        get
        {
            return forcibleWeapon;
        }
        set
        {
            forcibleWeapon = value;
        }
    }
    public int Reward
    {
        get
        {
            return reward;
        }
        set
        {
            reward = value;
        }
    }
    public GameMissionType Mission1
    {

        get
        {
            return mission1;
        }
        set
        {
            mission1 = value;
        }
    }
    public int Target1
    {
        get
        {
            return target1;
        }
        set
        {
            target1 = value;
        }
    }
    public GameMissionType Mission2
    {
        get
        {
            return mission2;
        }
        set
        {
            mission2 = value;
        }
    }
    public int Target2
    {
        get
        {
            return target2;
        }
        set
        {
            target2 = value;
        }
    }
    public string ChatKeys
    {
        get
        {
            return chatKeys;
        }
        set
        {
            chatKeys = value;
        }
    }

    private PlayerMapModel playerMap;
    public PlayerMapModel PlayerMap
    {
        get
        {
            // Created on first access from the ID at that moment and then kept, so ID must be set
            // before PlayerMap is first read.
            if (playerMap == null)
            {
                playerMap = new PlayerMapModel(ID);
            }
            return playerMap;
        }
    }

    public string LocalizedMission1Description
    {
        get
        {
            // With a nonzero target the localized text is used as a format string (target 30 fills
            // {0} with 30); a zero target returns the text unchanged.
            return Target1 != 0 ? string.Format(Localization.Get(Mission1.ToString()), Target1) : Localization.Get(Mission1.ToString());
        }
    }
    public string LocalizedMission2Description
    {
        get
        {
            return Target2 != 0 ? string.Format(Localization.Get(Mission2.ToString()), Target2) : Localization.Get(Mission2.ToString());
        }
    }
    public int ChapterValue
    {
        get
        {
            return GameMapModelExtension.ToChapterValue(Chapter);
        }
    }
    public bool Unlock
    {
        get
        {
            // A map opens once the chapter's CurrentUnlockIndex is at least one below its own
            // index: with CurrentUnlockIndex 3, maps with index up to 4 are open.
            bool indexOpen = UnLockIndex <= GameManager.ChapterUnlockIndex[Chapter].CurrentUnlockIndex + 1;
            // Only the first chapter skips the previous-chapter check.
            if (ChapterValue == 1)
            {
                return indexOpen;
            }
            else
            {
                // 前一章未完成则不开启
                return indexOpen && GameManager.IsChapterFinished(ChapterValue - 1);
            }
        }
    }
    public bool ChapterIsUnlock
    {
        get
        {
            // Gated per mode: chapters by their number against ChapterUnlocked, Fruit and Infinity
            // by their own flags, and any other mode is open.
            switch (Infinity)
            {
                case MapMode.Chapter:
                    return ChapterValue <= GameManager.ChapterUnlocked;
                case MapMode.Fruit:
                    return GameManager.FruitModeUnlocked;
                case MapMode.Infinity:
                    return GameManager.InfinityModeUnlocked;
                default:
                    return true;
            }
        }
    }
    public bool TrialOnce
    {
        // Saved per map under "TrialOnce_<ID>" and read as false for a map never tried.
        get { return xDataPrefs.Get("UserDocument", string.Format("TrialOnce_{0}", ID), false); }
        set { xDataPrefs.Set("UserDocument", string.Format("TrialOnce_{0}", ID), value); }
    }
}
