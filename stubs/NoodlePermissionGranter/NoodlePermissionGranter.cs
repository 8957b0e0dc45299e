// Stand-in for the Noodle permission plugin (NoodlePermissionGranter, Permission): the device's permission dialog;
// the user's answer comes on the next frame.
using System;
using UnityEngine;

public enum Permission
{
    CAMERA,
    RECORD_AUDIO
}

public class NoodlePermissionGranter : MonoBehaviour
{
    // Host side: how the user answers the permission dialog (refused unless set).
    public static bool UserGrants;

    /// <summary>Gets the user's answer to each request.</summary>
    public static event Action<bool> PermissionRequestCallback;

    /// <summary>Shows the dialog for the permission; the answer arrives on the next frame.</summary>
    public static void GrantPermission(Permission permission)
    {
        Host.Later(() => PermissionRequestCallback?.Invoke(UserGrants));
    }
}
