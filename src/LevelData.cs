/// <summary>
/// Holds counters for keys, gold, deaths and a star level for one level, all starting at zero
/// except deaths.
/// </summary>
public class LevelData
{
    public LevelData()
    {
        keyNum = 0;
        goldNum = 0;
        diedTimes = -1;  //由于load时会载入此关,故-1
        starLevel = 0;   //a b c
    }

    public int keyNum { get; set; }

    public int goldNum { get; set; }

    public int diedTimes { get; set; }

    public int starLevel { get; set; }
    
}
