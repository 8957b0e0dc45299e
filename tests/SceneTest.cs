using Crystal;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene afresh. A returning player has already seen this
/// version's notice and login bonus, so the scene opens on the main menu alone.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest() : this(true) { }

    protected SceneTest(bool start)
    {
        if (start)
        {
            Start(false);
        }
    }

    /// <summary> Starts the scene as the player would, with saved prefs in the given file if any. </summary>
    protected static void Start(bool firstStart, string prefsFile = null)
    {
        Host.Reset(typeof(MainCanvas).Assembly);
        Host.PrefsFile = prefsFile;
        if (!firstStart)
        {
            PlayerPrefs.SetString("ffc90000", Crypto.EncryptInt32(Settings.Version));
            PlayerPrefs.SetString("ffc12010", Crypto.EncryptInt32(1));
        }
        Scene.Build();
        Host.Frame();
    }

    protected static T Find<T>() where T : Component
    {
        return Object.FindObjectOfType<T>();
    }

    protected static int Count<T>() where T : Component
    {
        int n = 0;
        foreach (Transform child in Scene.Canvas.transform)
        {
            if (child.GetComponent<T>() != null)
            {
                n++;
            }
        }
        return n;
    }
}
