/*
 * Manages the shop screen. Populate creates one item entry per ShopItem under the item panel, then
 * starts a scroll coroutine. Closing re-announces the current avatar selection if its unlock is
 * owned, fires the shop-close event and destroys the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class ShopMenu : BackMenu
{
#pragma warning disable 0649
    [SerializeField] private Scrollbar ScbShopItems;
    [SerializeField] private Transform PnlShopItems;
    [SerializeField] private ShopItemMenu PfbShopItemMenu;
    [SerializeField] private ShopOwMenu PfbShopOwMenu;
#pragma warning restore 0649

    public void Deactivate()
    {
        // Runs before the close event, so listeners of the shop close see the avatar selection
        // already refreshed.
        if (Avatars.IsUnlockOwned(Avatars.Idx))
        {
            Avatars.FireNewSelection();
        }

        EventManager.FireShopClose();
        Destroy(this.gameObject);
    }

    public void Populate(ShopItem[] items, string offerwallPid = null)
    {
        for (int i = 0; i < items.Length; i++)
        {
            GameObject gObj = (GameObject)Instantiate(PfbShopItemMenu.gameObject);
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position under the new parent.
            gObj.transform.SetParent(PnlShopItems, false);
            gObj.GetComponent<ShopItemMenu>().Set(items[i]);
        }

        StartCoroutine(Util.ScrollAfter(2, ScbShopItems, 0.0f));
    }
}
