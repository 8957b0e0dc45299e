/// <summary>
/// Versus mode's stakes and knockout reasons.
/// </summary>
public static class Versus
{
    /// <summary> The three stakes of the ante menu, in coins. </summary>
    public static readonly int[] Antes = { 100, 500, 1000 };

    /// <summary> The knockout reason when the turn's timer runs out. </summary>
    public const string KoReasonTimer = "VsTimer";
}
