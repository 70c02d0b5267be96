/// <summary>
/// Plain data record for a wave entry that ties a monster and a grade to a chapter, level and
/// branch, with a segment count. Each property simply reads and writes its backing field.
/// </summary>
public class FruitWave
{
    private int chapterID;

    private int levelID;

    private int branchID;

    private int monsterID;

    private int gradeID;

    private int segmentCount;

    /// <summary>
    /// This public parameterless constructor satisfies the new() constraint of DatabaseManager's
    /// query helpers.
    /// </summary>
    public FruitWave()
    {
    }

    public int ChapterID
    {
        get
        {
            return chapterID;
        }

        set
        {
            chapterID = value;
        }
    }

    public int LevelID
    {
        get
        {
            return levelID;
        }

        set
        {
            levelID = value;
        }
    }

    public int BranchID
    {
        get
        {
            return branchID;
        }

        set
        {
            branchID = value;
        }
    }

    public int MonsterID
    {
        get
        {
            return monsterID;
        }

        set
        {
            monsterID = value;
        }
    }

    public int GradeID
    {
        get
        {
            return gradeID;
        }

        set
        {
            gradeID = value;
        }
    }

    public int SegmentCount
    {
        get
        {
            return segmentCount;
        }

        set
        {
            segmentCount = value;
        }
    }
}
