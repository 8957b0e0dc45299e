using UnityEngine;
using Crystal;

/// <summary>
/// Paths of the game's resources under Resources.
/// </summary>
public static class ResourceNames
{
    /// <summary> A pickup's path without its theme, e.g. "Pickups/Shield". </summary>
    public static string Get(PickupRsc pickup)
    {
        return "Pickups/" + pickup;
    }

    public static string Get(AvatarRsc avatar)
    {
        return "Avatars/" + avatar;
    }

    public static string Get(ControllerRsc controller)
    {
        return "Controllers/" + controller;
    }

    /// <summary> Loads the theme's pickups before play so that play does not wait for them. </summary>
    public static void Preload(ThemeRsc theme)
    {
        foreach (PickupRsc pickup in System.Enum.GetValues(typeof(PickupRsc)))
        {
            string path = Get(pickup) + theme;
            GameObject pfb = Util.LoadResourceGO(path);
            LogWrap.LogFormat(LogCat.Game, "Preloaded {0}: {1}", path, pfb != null ? "found" : "missing");
        }
    }
}
