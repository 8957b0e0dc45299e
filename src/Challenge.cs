/*
 * Holds static state for a run of levels: the level array, current index, challenge id and two
 * cached event delegates.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Challenge
{
    private static int ChunkId;
    private const int ChunkInit = -1;

    public static CL[] Levels { get; private set; }
    public static int LevelId { get; private set; }
    /// <summary>
    /// Throws once Completed is true, since LevelId is then past the array's end.
    /// </summary>
    private static CL Level { get { return Levels[LevelId]; } }

    public static bool Completed { get { return LevelId >= Levels.Length; } }

    public static int ChallengeId { get; private set; }

    public const int Milestone = 10;
    private const string KoReason = "ChallengeEnd";

    private static EventManager.GenericAction cachedAction1;
    private static EventManager.GenericAction cachedAction2;
}
