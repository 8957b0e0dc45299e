/*
 * An offerwall entry that subscribes its OnOfferwall handler to the offerwall event while enabled
 * and unsubscribes when disabled, keeping placement id, coin and shield sprite fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopOwMenu : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private Image ImgItem;
    [SerializeField] private Sprite SprCoins;
    [SerializeField] private Sprite SprShields;
#pragma warning restore 0649

    private string PlacementId;

    private void OnEnable()
    {
        EventManager.OnOfferwall += OnOfferwall;
    }

    private void OnDisable()
    {
        EventManager.OnOfferwall -= OnOfferwall;
    }

    public void Set(string placementId)
    {
    }

    public void Open()
    {
    }

    private void OnOfferwall(OfferwallEventArgs e)
    {
    }
}
