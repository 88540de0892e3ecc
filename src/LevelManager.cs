using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the current and next scene across scene loads and loads the next one.
/// </summary>
public class LevelManager : KeptManager<LevelManager>
{
    public Level thisScene = Level.Main;
    public Level nextScene;

    void Awake()
    {
        if (!Keep())
            return;

        // On first start the first level's record is made, or no chapter and no level could open.
        if (!IOXml.FileExist(Level.Lv1_1.ToString()))
        {
            IOXml.SaveData(Level.Lv1_1.ToString(), new LevelData(), typeof(LevelData));
        }
    }

    /// <summary>
    /// nextScene becomes the current scene and the level after it (Main after Lv3_3) the next one,
    /// which AccessUI's Continue and LevelDataSave rely on.
    /// </summary>
    public void LoadNextScene()
    {
        thisScene = nextScene;
        nextScene = thisScene == Level.Lv3_3 ? Level.Main : thisScene + 1;
        SceneManager.LoadScene(thisScene.ToString());
    }
}
