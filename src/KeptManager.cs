using UnityEngine;

/// <summary>
/// Base of the managers kept across scene loads. The title scene holds them and is loaded again on
/// Home; the copies it makes then go away, and Instance stays the first one.
/// </summary>
public class KeptManager<T> : MonoBehaviour where T : KeptManager<T>
{
    public static T Instance;

    /// <summary>
    /// Answers false for a copy, which destroys itself.
    /// </summary>
    protected bool Keep()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return false;
        }
        Instance = (T)this;
        DontDestroyOnLoad(gameObject);
        return true;
    }
}
