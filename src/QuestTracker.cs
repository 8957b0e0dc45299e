/*
 * Keeps a single quest (goal, progress, target, reward) encrypted in PlayerPrefs. Init loads it
 * and subscribes StoreToDisk to restarts, so progress is saved on each restart and on Clear.
 * Refresh rolls a new quest only when Target is not positive. SetFixedDetails sets the text key
 * and subscribes the goal's event handler while the quest is incomplete. Each handler adds
 * progress, and on completion unsubscribes itself and clamps progress to Target. A cleared quest
 * has Progress -1 and Target 0, so it is neither active nor complete.
 */
using UnityEngine;
using System;
using Crystal;

public static class QuestTracker
{
    /// <summary>
    /// Goals are stored as their int value and rolled over the enum's length, so reordering or
    /// inserting members changes saved goals and roll odds.
    /// </summary>
    enum QuestGoal { Jump, KO, Run, Victory };

    private const string KeyGoal = "ffc50000";
    private const string KeyProgress = "ffc50100";
    private const string KeyTarget = "ffc50300";
    private const string KeyRewardAmt = "ffc50200";

    private const string KeyJump = "QJump";
    private const string KeyKO = "QKO";
    private const string KeyRun = "QRun";
    private const string KeyVictory = "QVictory";

    public static string TextKey { get; private set; }

    public static int Progress { get; private set; }
    public static int Target { get; private set; }

    /// <summary>
    /// For example, 12 of 25 jumps gives "12/25".
    /// </summary>
    public static string Status { get { return Progress + "/" + Target; } }

    public static int RewardAmt { get; private set; }

    private static QuestGoal Goal;

    public static void Init()
    {
        GetFromDisk();
        EventManager.OnRestart += StoreToDisk;
    }

    private static void GetFromDisk()
    {
        // If any one of the four keys is missing, Clear resets the whole quest and writes all
        // four.
        if ( !PlayerPrefs.HasKey( KeyGoal ) ||
             !PlayerPrefs.HasKey( KeyProgress ) ||
             !PlayerPrefs.HasKey( KeyTarget ) ||
             !PlayerPrefs.HasKey( KeyRewardAmt ) )
        {
            Clear();
        }
        else
        {
            Goal = ( PlayerPrefs.HasKey( KeyGoal ) ? (QuestGoal)Crypto.DecryptInt32( PlayerPrefs.GetString( KeyGoal ) ) : 0 );
            Progress = ( PlayerPrefs.HasKey( KeyProgress ) ? Crypto.DecryptInt32( PlayerPrefs.GetString( KeyProgress ) ) : -1 );
            Target = ( PlayerPrefs.HasKey( KeyTarget ) ? Crypto.DecryptInt32( PlayerPrefs.GetString( KeyTarget ) ) : 0 );
            RewardAmt = ( PlayerPrefs.HasKey( KeyRewardAmt ) ? Crypto.DecryptInt32( PlayerPrefs.GetString( KeyRewardAmt ) ) : 0 );
            // This re-subscribes the goal's event handler only while the quest is unfinished; a
            // cleared quest (Target 0) is not a quest, so it gets none.
            if ( IsActive() )
                SetFixedDetails();
        }

        Log();
    }

    private static void StoreToDisk()
    {
        PlayerPrefs.SetString( KeyGoal, Crypto.EncryptInt32( (int)Goal ) );
        PlayerPrefs.SetString( KeyProgress, Crypto.EncryptInt32( Progress ) );
        PlayerPrefs.SetString( KeyTarget, Crypto.EncryptInt32( Target ) );
        PlayerPrefs.SetString( KeyRewardAmt, Crypto.EncryptInt32( RewardAmt ) );
    }

    private static void Log()
    {
        LogWrap.LogFormat( LogCat.Game, "Quest: Goal '{0}', Status {1}, RewardAmt {2}, TextKey '{3}'",
            Goal.ToString(),
            Status, 
            RewardAmt,
            TextKey );
    }

    public static bool IsActive()
    {
        return Target > 0;
    }

    public static bool IsComplete()
    {
        // For a cleared quest, -1 >= 0 is false, so it does not count as complete. A freshly
        // rolled quest starts at 0 against a positive target.
        return Progress >= Target;
    }

    public static void Clear()
    {
        Goal = QuestGoal.Jump;
        TextKey = string.Empty;

        Progress = -1;
        Target = RewardAmt = 0;

        StoreToDisk();
    }

    public static void Refresh()
    {
        // An existing quest is kept. Only a cleared or never-set quest is replaced.
        if ( Target <= 0 )
        {
            // random goal
            Goal = (QuestGoal)UnityEngine.Random.Range( 0, Enum.GetValues( typeof( QuestGoal ) ).Length );
            Progress = 0;

            SetRandomDetails();
            SetFixedDetails();

            Log();
        }
    }

    private static void SetFixedDetails()
    {
        switch ( Goal )
        {
        case QuestGoal.Jump:
            TextKey = KeyJump;
            if ( !IsComplete() )
                EventManager.OnJump += OnJump;
            break;
        case QuestGoal.KO:
            TextKey = KeyKO;
            if ( !IsComplete() )
                EventManager.OnKnockout += OnKO;
            break;
        case QuestGoal.Run:
            TextKey = KeyRun;
            if ( !IsComplete() )
                EventManager.OnScore += OnScore;
            break;
        case QuestGoal.Victory:
            TextKey = KeyVictory;
            if ( !IsComplete() )
                EventManager.OnVictory += OnVictory;
            break;
        }
    }

    private static void SetRandomDetails()
    {
        switch ( Goal )
        {
        case QuestGoal.Jump:
            // Random.Range(6, 30) yields 6 to 29 before rounding. KO targets are 3 to 5 and
            // Victory targets 5 to 15.
            Target = Util.RoundUp( UnityEngine.Random.Range( 6, 30 ), 5 );
            RewardAmt = Util.RoundUp( Target * 5, 10 );
            break;
        case QuestGoal.KO:
            Target = UnityEngine.Random.Range( 3, 6 );
            RewardAmt = Util.RoundUp( Target * 25, 10 );
            break;
        case QuestGoal.Run:
            // Random.Range(51, 300) yields 51 to 299 before rounding.
            Target = Util.RoundUp( UnityEngine.Random.Range( 51, 300 ), 50 );
            // Integer division, so an odd Target loses its half before rounding.
            RewardAmt = Util.RoundUp( Target / 2, 10 );
            break;
        case QuestGoal.Victory:
            Target = UnityEngine.Random.Range( 5, 16 );
            RewardAmt = Util.RoundUp( Target * 10, 10 );
            break;
        }
    }

    private static void OnJump()
    {
        Progress++;

        if ( IsComplete() )
        { EventManager.OnJump -= OnJump; ClampProgress(); }
    }

    private static void OnKO()
    {
        Progress++;

        if ( IsComplete() )
        { EventManager.OnKnockout -= OnKO; ClampProgress(); }
    }

    private static void OnScore( ScoreEventArgs e )
    {
        // One score can overshoot. For example, Target 100, Progress 90 and a score of 30 give
        // 120, which ClampProgress cuts to 100.
        Progress += e.Score;

        if ( IsComplete() )
        { EventManager.OnScore -= OnScore; ClampProgress(); }
    }

    private static void OnVictory()
    {
        Progress++;

        if ( IsComplete() )
        { EventManager.OnVictory -= OnVictory; ClampProgress(); }
    }

    private static void ClampProgress()
    {
        if ( Progress > Target )
            Progress = Target;
    }
}
