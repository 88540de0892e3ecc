using System;

/// <summary>
/// Saved record of AchieveManager: which achievements are owned (indexed by AchieveType) and the
/// death and crash counts (levelDiedTimes indexed by Level).
/// </summary>
public class AchieveData
{
    public AchieveData()
    {
        achieved = new bool[Enum.GetValues(typeof(AchieveType)).Length];
        diedTimes = 0;
        levelDiedTimes = new int[Enum.GetValues(typeof(Level)).Length];
        crashTimes = 0;
    }

    public bool[] achieved { get; set; }

    public int diedTimes { get; set; }

    public int[] levelDiedTimes { get; set; }

    public int crashTimes { get; set; }
}
