using UnityEngine;

/// <summary>
/// Holds the display language across scene loads.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    public static LanguageManager Instance;

    public Language language;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ChangeLanguage()
    {
        language = language == Language.Chinese ? Language.English : Language.Chinese;
    }
}
