/*
 * Fills the stats screen with one line per lifetime statistic and high score. The text is built
 * once, when the menu is created.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class StatsMenu : BackMenu
{
#pragma warning disable 0649
    [SerializeField] private Text TxtStats;
#pragma warning restore 0649

    protected override void Awake()
    {
        // The base setup runs first, and only then is the stats text filled in.
        base.Awake();
        // Each line formats a localized pattern with one value, and the values are read once here,
        // so the text does not update while the menu is open. Total time is truncated, so 125.9
        // shows as 125. The high-score lines join two localized strings, and the placeholder must
        // appear in one of them.
        TxtStats.text = string.Format(Loc.Get("QJump"), Stats.TotalJump) + "\n"
                      + string.Format(Loc.Get("QKO"), Stats.TotalKO) + "\n"
                      + string.Format(Loc.Get("RewQ"), Stats.TotalQuest) + "\n"
                      + string.Format(Loc.Get("Rew"), Stats.TotalReward) + "\n"
                      + string.Format(Loc.Get("QRun"), Stats.TotalRun) + "\n"
                      + string.Format(Loc.Get("QSurvive"), (int)Stats.TotalTime) + "\n"
                      + string.Format(Loc.Get("VsWins"), Stats.TotalVsWin) + "\n"
                      + string.Format(Loc.Get("QVictory"), Stats.TotalVictory) + "\n"
                      + string.Format(Loc.Get("ModeEn") + " - " + Loc.Get("HighScore"), Score.GetHighScore(GameMode.Endless)) + "\n"
                      + string.Format(Loc.Get("ModeSc") + " - " + Loc.Get("HighScore"), Score.GetHighScore(GameMode.Scream)) + "\n"
                      + string.Format(Loc.Get("ModeVs") + " - " + Loc.Get("HighScore"), Score.GetHighScore(GameMode.Versus)) + "\n"
                      + string.Format(Loc.Get("ModeCh") + " - " + Loc.Get("ChLevel"), Challenge.GetProgress());
    }
}
