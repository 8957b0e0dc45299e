using UnityEngine;

/// <summary>
/// First object of the scene: runs the game's inits once, before the main canvas wakes.
/// </summary>
public class Startup : MonoBehaviour
{
    private void Awake()
    {
        Settings.Init();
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
