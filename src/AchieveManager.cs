using System;
using UnityEngine;

/// <summary>
/// Keeps the achievements and the counts they need across scene loads and program restarts
/// (saved with IOXml), and announces each achievement the first time it is got.
/// </summary>
public class AchieveManager : KeptManager<AchieveManager>
{
    public event Action<AchieveType> GetAchievementEvent;

    const string fileName = "AchieveData";

    AchieveData data;

    // Deaths in a row by the same player; not saved.
    string lastDiedPlayer;
    int diedInRow;

    void Awake()
    {
        if (!Keep())
            return;

        data = IOXml.LoadData(fileName, typeof(AchieveData)) as AchieveData;
        if (data == null)
        {
            data = new AchieveData();
        }
    }

    void Save()
    {
        IOXml.SaveData(fileName, data, typeof(AchieveData));
    }

    /// <summary>
    /// Only the first call for a type marks, saves and raises the event; later calls do nothing.
    /// </summary>
    public void NewAchievementGet(AchieveType type)
    {
        if (data.achieved[(int)type])
        {
            return;
        }
        data.achieved[(int)type] = true;
        Save();
        if (GetAchievementEvent != null)
        {
            GetAchievementEvent(type);
        }
    }

    public bool GetAchievementState(AchieveType type)
    {
        return data.achieved[(int)type];
    }

    /// <summary>
    /// Stars over the nine level records that exist, 27 at most.
    /// </summary>
    public int CalStarNum()
    {
        int sum = 0;
        for (Level lv = Level.Lv1_1; lv <= Level.Lv3_3; lv++)
        {
            LevelData lvData = IOXml.LoadData(lv.ToString(), typeof(LevelData), false) as LevelData;
            if (lvData != null)
            {
                sum += lvData.starLevel;
            }
        }
        return sum;
    }

    /// <summary>
    /// True when each of the nine levels has a record with 2 stars or more.
    /// </summary>
    public bool AllLevel2Star()
    {
        for (Level lv = Level.Lv1_1; lv <= Level.Lv3_3; lv++)
        {
            LevelData lvData = IOXml.LoadData(lv.ToString(), typeof(LevelData), false) as LevelData;
            if (lvData == null || lvData.starLevel < 2)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Counts a death in the total and in the current level.
    /// </summary>
    public void AddDiedTimes()
    {
        data.diedTimes++;
        int levelDied = ++data.levelDiedTimes[(int)LevelManager.Instance.thisScene];
        Save();

        if (data.diedTimes >= 20)
            NewAchievementGet(AchieveType.Die20);
        if (data.diedTimes >= 50)
            NewAchievementGet(AchieveType.Die50);
        if (data.diedTimes >= 100)
            NewAchievementGet(AchieveType.Die100);
        if (levelDied >= 50)
            NewAchievementGet(AchieveType.OneLevelDie50);
        if (levelDied >= 100)
            NewAchievementGet(AchieveType.OneLevelDie100);
    }

    /// <summary>
    /// Three deaths in a row by the same player; a death by the other player breaks the row.
    /// </summary>
    public void Die3Times(string playerName)
    {
        if (playerName == lastDiedPlayer)
        {
            diedInRow++;
        }
        else
        {
            lastDiedPlayer = playerName;
            diedInRow = 1;
        }

        if (diedInRow >= 3)
        {
            if (playerName == "SmallPlayer")
                NewAchievementGet(AchieveType.SmallDie3);
            else if (playerName == "BigPlayer")
                NewAchievementGet(AchieveType.BigDie3);
        }
    }

    public void AddCrashTimes()
    {
        data.crashTimes++;
        Save();
        if (data.crashTimes >= 10)
        {
            NewAchievementGet(AchieveType.Crash10);
        }
    }

    public int GetDiedTimes()
    {
        return data.diedTimes;
    }

    public int GetCrashTimes()
    {
        return data.crashTimes;
    }
}
