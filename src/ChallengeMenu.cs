using Crystal;
using UnityEngine;

/// <summary> Shows the challenge level that is starting. </summary>
public class ChallengeMenu : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private LocText LocLevel;
#pragma warning restore 0649

    public void Set(Chal type, int level)
    {
        LocLevel.SetKeyVars("ChLevel", level);
    }
}
