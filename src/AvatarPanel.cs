using UnityEngine;

/// <summary>
/// The avatar choice on the main menu: buys the selected avatar and dresses the player in it.
/// </summary>
public class AvatarPanel : MonoBehaviour
{
    /// <summary> The model on the player, replaced on each ConfigureAvatar. </summary>
    private static GameObject Model;

    private void Start()
    {
        // Lets the play/buy button show the current selection.
        Avatars.FireNewSelection();
    }

    public void PurchaseAvatar()
    {
        GameObject.FindWithTag("Shop").GetComponent<Shop>().BuyProduct(Avatars.Idx);
    }

    public void ConfigureAvatar()
    {
        if (Model != null)
        {
            Destroy(Model);
        }
        Model = Instantiate(Avatars.GetRscModel(Avatars.Idx), GameObject.FindWithTag("Player").transform, false);
    }
}
