/// <summary>
/// The recorder's capture.
/// </summary>
public static class Capture
{
    /// <summary> The file name, without extension, that the recorder gives its capture. </summary>
    public const string Filename = "capture";
}
