/*
 * Holds one fruit placement row with size, position, difficulty, scoring and drop rates. The
 * timing and reward values are derived from the stored fields on each read.
 */
using System;

public class FruitData 
{
    public FruitData()
    {
    }

    public int GradeID { get; set; }

    public int SegmentID { get; set; }

    public int Width { get; set; }

    public int Height { get; set; }

    public int Type { get; set; }

    public int PositionX { get; set; }

    public int PositionY { get; set; }

    public float Difficulty { get; set; }

    public float TimeRate
    {
        get
        {
            // The vertical position as a fraction of the height: PositionY 30 with Height 120
            // gives 0.25. A Height of 0 yields an infinite or NaN result.
            return (float)PositionY / Height;
        }
    }

    public float WaveDuration
    {
        get
        {
            // For example, Height 120 with Difficulty 0.5 gives 60.
            return Height * Difficulty;
        }
    }

    public int Point { get; set; }

    public int PointIncrement { get; set; }

    public int Coin { get; set; }

    public int CoinIncrement { get; set; }

    public int GetPoints
    {
        get
        {
            // Grade 1 earns the base Point, and each further grade adds PointIncrement. With Point
            // 10, increment 5 and GradeID 3, the result is 10 + 2*5 = 20.
            return Point + (GradeID - 1) * PointIncrement;
        }
    }

    public int GetCoins
    {
        get
        {
            // Uses the same per-grade growth as GetPoints: Coin 4, increment 2 and GradeID 3 give
            // 8.
            return Coin + (GradeID - 1) * CoinIncrement;
        }
    }

    
    /// <summary>
    /// 钻石掉率
    /// </summary>
    public float DiamondDrop { get; set; }   
    
    /// <summary>
    /// 电磨炮道具掉率
    /// </summary>
    public float GatlingDrop { get; set; }
    
    /// <summary>
    /// 复活币道具掉率
    /// </summary>
    public float ReviveDrop { get; set; }
    
    /// <summary>
    /// 补血道具掉率
    /// </summary>
    public float HealthDrop { get; set; }
    
    /// <summary>
    /// 减速药水道具掉率
    /// </summary>
    public float DecelerateDrop { get; set; }
    
    /// <summary>
    /// 肾上腺素道具掉率
    /// </summary>
    public float EpinephrineDrop { get; set; }
    
    /// <summary>
    /// C4道具掉率
    /// </summary>
    public float C4Drop { get; set; }
    
    /// <summary>
    /// 无敌锤道具掉率
    /// </summary>
    public float InvincibleDrop { get; set; }
   
    /// <summary>
    /// 道具礼包掉率
    /// </summary>
    public float PackageDrop { get; set; }
}
