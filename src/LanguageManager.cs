using UnityEngine;

/// <summary>
/// Holds the display language across scene loads.
/// </summary>
public class LanguageManager : KeptManager<LanguageManager>
{
    public Language language;

    void Awake()
    {
        Keep();
    }

    public void ChangeLanguage()
    {
        language = language == Language.Chinese ? Language.English : Language.Chinese;
    }
}
