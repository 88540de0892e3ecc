/// <summary>
/// Scenes; the names are also the scene names and the save-file names of the level records.
/// </summary>
public enum Level
{
    Main,
    Lv1_1,
    Lv1_2,
    Lv1_3,
    Lv2_1,
    Lv2_2,
    Lv2_3,
    Lv3_1,
    Lv3_2,
    Lv3_3
}
