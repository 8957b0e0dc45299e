// Stand-in for the Unity engine (UnityEngine.Host, services part): the player's sign-in state.
namespace UnityEngine
{
    // Host side: whether the player signed in to the platform's game service.
    public static partial class Host
    {
        public static bool SignedIn;
    }
}
