using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the current and next scene across scene loads and loads the next one.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;

    public Level thisScene = Level.Main;
    public Level nextScene;

    void Awake()
    {
        // The title scene is loaded again on Home; its copy goes away.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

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
