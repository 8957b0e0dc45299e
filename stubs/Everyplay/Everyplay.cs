// Stand-in for the Everyplay recording service (Everyplay): keeps the recording state and counts what it shows.
public static class Everyplay
{
    private static bool Recording;
    private static bool Paused;

    /// <summary>Thumbnails taken from recordings.</summary>
    public static int ThumbnailCount;

    /// <summary>Sharing views shown to the player.</summary>
    public static int SharingModalCount;

    public static bool IsSupported()
    {
        return true;
    }

    public static bool IsRecordingSupported()
    {
        return true;
    }

    public static void StartRecording()
    {
        Recording = true;
        Paused = false;
    }

    public static void PauseRecording()
    {
        Paused = Recording;
    }

    public static void ResumeRecording()
    {
        Paused = false;
    }

    public static bool IsRecording()
    {
        return Recording;
    }

    public static bool IsPaused()
    {
        return Paused;
    }

    /// <summary>Takes a thumbnail of the recording, when there is one.</summary>
    public static void TakeThumbnail()
    {
        if (Recording)
        {
            ThumbnailCount++;
        }
    }

    public static void StopRecording()
    {
        Recording = false;
        Paused = false;
    }

    public static void ShowSharingModal()
    {
        SharingModalCount++;
    }
}
