using UnityEngine;

/// <summary> The knocked-out player's ragdoll. </summary>
public class PlayerRagdoll : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private Transform TfmRagdoll;
#pragma warning restore 0649

    public Transform GetRagdollRoot()
    {
        return TfmRagdoll;
    }

    /// <summary> Switches the ragdoll off. </summary>
    public void Deactivate()
    {
        TfmRagdoll.gameObject.SetActive(false);
    }
}
