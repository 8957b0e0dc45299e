/*
 * Shows the what's-new modal and tracks, in encrypted PlayerPrefs, which app version last checked
 * for it. On start it sets the modal's title and body keys and calls the login-bonus check.
 */
using UnityEngine;
using Crystal;

public class WhatsNewMenu : MonoBehaviour
{
    private const int WnVersion = 17;
    private const string KeyTitle = "WhatsNew";
    private const string KeyBody = "WhatsNewInfo";

    private void Start()
    {
        ModalMsgMenu mmm = GetComponent<ModalMsgMenu>();
        mmm.SetKeys(KeyTitle, KeyBody);

        LoginBonus.CheckCurrentWhatsNew();
    }

    public void Deactivate()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// True only when the app version equals WnVersion, the stored version differs, and the body
    /// text is not "N/A". The current version is always stored, so a second call returns false. For
    /// example, version 17 with 16 stored returns true and stores 17.
    /// </summary>
    public static bool IsNew()
    {
        bool isNew = Settings.Version == WnVersion
                  && GetPlayedVersion() != WnVersion
                  && !"N/A".Equals(Loc.Get(KeyBody));
        SetPlayedVersion(Settings.Version);
        return isNew;
    }

    private static int GetPlayedVersion()
    {
        // A missing key reads as 0, so a first run counts as a different version.
        return PlayerPrefs.HasKey("ffc90000") ? Crypto.DecryptInt32(PlayerPrefs.GetString("ffc90000")) : 0;
    }

    private static void SetPlayedVersion(int version)
    {
        PlayerPrefs.SetString("ffc90000", Crypto.EncryptInt32(version));
    }
}
