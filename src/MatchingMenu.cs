using Crystal;
using UnityEngine;

/// <summary> Joins a versus room for the chosen stake. </summary>
public class MatchingMenu : MonoBehaviour
{
    public void StartMatchmaking(int anteId)
    {
        string room = "Versus" + Versus.Antes[anteId];
        PhotonNetwork.CreateRoom(room);
        LogWrap.LogFormat(LogCat.Game, "Matchmaking in room {0} for ante {1}", room, Versus.Antes[anteId]);
    }
}
