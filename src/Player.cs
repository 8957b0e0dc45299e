using Crystal;

public static class Player
{
    /// <summary> Knocks the player out for a reason other than a hit, e.g. a timer. </summary>
    public static void ForceKnockout(string reason)
    {
        LogWrap.Log(LogCat.Game, "Player knocked out: " + reason);
        EventManager.FireKnockout();
    }
}
