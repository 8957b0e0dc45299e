using UnityEngine;

/// <summary>
/// First object of the scene: runs the game's inits once, before the main canvas wakes (which
/// initialises the settings itself in the editor).
/// </summary>
public class Startup : MonoBehaviour
{
    private void Awake()
    {
        if (!Application.isEditor)
        {
            Settings.Init();
        }
        Stats.Init();
        Score.Init();
        Challenge.Init();
        QuestTracker.Init();
        Notify.Init();
        Giphy.Init();
        AdManager.Init();
        LoginBonus.CheckCurrentStartup();
    }
}
