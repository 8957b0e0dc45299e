// Stand-in for Photon PUN (Photon.PunBehaviour, PhotonNetwork, PhotonPlayer): the game server client; a room is made
// on this machine with the local player alone in it.
namespace Photon
{
    public class PunBehaviour : UnityEngine.MonoBehaviour
    {
    }
}

public class PhotonPlayer
{
    public PhotonPlayer(int id)
    {
        ID = id;
    }

    public int ID { get; private set; }
}

public static class PhotonNetwork
{
    /// <summary>The local player.</summary>
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(1);

    public static bool inRoom { get; private set; }

    /// <summary>Puts the local player in a new room; false when already in one.</summary>
    public static bool CreateRoom(string roomName)
    {
        if (inRoom)
        {
            return false;
        }
        inRoom = true;
        return true;
    }
}
