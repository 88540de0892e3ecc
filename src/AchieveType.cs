/// <summary>
/// Achievements, in the order of LevelAchievement's texts and AchieveUI's symbols (value i is
/// index i).
/// </summary>
public enum AchieveType
{
    AllLevel3Star,
    AllLevel2Star,
    PassChap1,
    PassChap2,
    PassChap3,
    Die20,
    Die50,
    Die100,
    OneLevelDie50,
    OneLevelDie100,
    SmallDie3,
    BigDie3,
    OneLifePass,
    ThreeLifePass,
    FirstCrash,
    Crash10,
    Producer
}
