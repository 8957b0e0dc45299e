/*
 * Shows one shop entry. Set fills in the thumbnail, discount text and price, and marks the entry
 * owned when an avatar pack is already unlocked or a non-consumable product has a receipt. Buy
 * passes the item to the scene's Shop and, for non-consumables, locks the button at once. The info
 * button lists a pack's avatar names in a modal message.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Crystal;

public class ShopItemMenu : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private Image ImgItem;
    [SerializeField] private Text TxtDiscount;
    [SerializeField] private Button BtnBuy;
    [SerializeField] private Image ImgBuy;
    [SerializeField] private Sprite SprOwned;
    [SerializeField] private Sprite SprLocked;
    [SerializeField] private Sprite SprPurchase;
    [SerializeField] private Text TxtBuy;
    [SerializeField] private Text TxtNew;
    [SerializeField] private Button BtnInfo;
    [SerializeField] private Sprite SprPackAnimal1;
    [SerializeField] private Sprite SprPackAnimal2;
    [SerializeField] private Sprite SprPackAnime1;
    [SerializeField] private Sprite SprPackHalloween1;
    [SerializeField] private Sprite SprPackHero1;
    [SerializeField] private Sprite SprPackOriental1;
    [SerializeField] private Sprite SprPackVillain1;
    [SerializeField] private Sprite SprPackWinter1;
    [SerializeField] private Sprite SprPackYummy1;
    [SerializeField] private Sprite SprShield10;
    [SerializeField] private Sprite SprShield100;
    [SerializeField] private Sprite SprShield1000;
#pragma warning restore 0649

    private Shop MgrShop;
    private ShopItem Item;
    private Product Prod;

    private void Awake()
    {
        // Needs an object tagged "Shop" that has a Shop component; otherwise GetComponent is
        // called on null.
        MgrShop = GameObject.FindWithTag("Shop").GetComponent<Shop>();
    }

    public void Set(ShopItem item)
    {
        Item = item;
        ImgItem.sprite = GetThumb(Item);
        TxtDiscount.text = Shop.GetDiscount(Item);

        string price = Shop.GetPriceString(Item);
        Prod = Shop.GetProduct(Item);
        // An empty price shows the purchase icon in place of text. A non-empty price leaves the
        // icon as the prefab set it.
        if (string.IsNullOrEmpty(price))
        {
            ImgBuy.sprite = SprPurchase;
            ImgBuy.enabled = true;
            TxtBuy.text = string.Empty;
        }
        else
        {
            TxtBuy.text = price;
        }

        if (item == ShopItem.PackOriental1)
        {
            TxtNew.gameObject.SetActive(true);
        }

        if (!Shop.IsAvatarPack(item))
        {
            BtnInfo.gameObject.SetActive(false);
        }

        // && binds tighter than ||, so a product only counts through the second test when it
        // exists, is non-consumable and has a receipt. An unlocked avatar pack counts as owned on
        // its own.
        if (Shop.IsAvatarPackUnlocked(item)
         || Prod != null && Prod.definition.type == ProductType.NonConsumable && Prod.hasReceipt)
        {
            DisableBuyButton(SprOwned);
        }
    }

    public void Buy()
    {
        MgrShop.BuyProduct(Item);
        // The button is locked right after the request without waiting for the purchase result.
        // Consumables stay clickable so they can be bought again.
        if (Prod != null && Prod.definition.type == ProductType.NonConsumable)
        {
            DisableBuyButton(SprLocked);
        }
    }

    /// <summary>
    /// Unlisted items log an error and return null, which leaves the image without a sprite.
    /// </summary>
    private Sprite GetThumb(ShopItem item)
    {
        Sprite spr = null;
        switch (item)
        {
            case ShopItem.PackAnimal1:
                spr = SprPackAnimal1;
                break;
            case ShopItem.PackAnimal2:
                spr = SprPackAnimal2;
                break;
            case ShopItem.PackAnime1:
                spr = SprPackAnime1;
                break;
            case ShopItem.PackHalloween1:
                spr = SprPackHalloween1;
                break;
            case ShopItem.PackHero1:
                spr = SprPackHero1;
                break;
            case ShopItem.PackOriental1:
                spr = SprPackOriental1;
                break;
            case ShopItem.PackVillain1:
                spr = SprPackVillain1;
                break;
            case ShopItem.PackWinter1:
                spr = SprPackWinter1;
                break;
            case ShopItem.PackYummy1:
                spr = SprPackYummy1;
                break;
            case ShopItem.Shield10:
                spr = SprShield10;
                break;
            case ShopItem.Shield100:
                spr = SprShield100;
                break;
            case ShopItem.Shield1000:
                spr = SprShield1000;
                break;
            default:
                LogWrap.LogError("Could not find sprite for unhandled item " + item.ToString());
                break;
        }
        return spr;
    }

    /// <summary>
    /// Besides disabling the button, this makes the icon a raycast target and adds a Selectable
    /// with no transition, so the icon receives pointer hits without any visual state change. Each
    /// call adds another Selectable.
    /// </summary>
    private void DisableBuyButton(Sprite newIcon)
    {
        BtnBuy.interactable = false;
        TxtBuy.text = string.Empty;
        ImgBuy.sprite = newIcon;
        ImgBuy.enabled = true;
        ImgBuy.raycastTarget = true;
        Selectable newSel = ImgBuy.gameObject.AddComponent<Selectable>();
        newSel.transition = Selectable.Transition.None;
    }

    public void ClkInfo()
    {
        string title = "Pack";
        StringBuilder sb = new StringBuilder();
        // Starts empty, so an unhandled item produces a modal with the title "Pack" and no body.
        int[] idx = new int[0];
        switch (Item)
        {
            case ShopItem.PackAnimal1:
                title = string.Format(Loc.Get("IapPackAnimal"), 1);
                idx = Shop.IdxAnimals1;
                break;
            case ShopItem.PackAnimal2:
                title = string.Format(Loc.Get("IapPackAnimal"), 2);
                idx = Shop.IdxAnimals2;
                break;
            case ShopItem.PackAnime1:
                title = string.Format(Loc.Get("IapPackAnime"), 1);
                idx = Shop.IdxAnime1;
                break;
            case ShopItem.PackHalloween1:
                title = string.Format(Loc.Get("IapPackHalloween"), 1);
                idx = Shop.IdxHalloween1;
                break;
            case ShopItem.PackHero1:
                title = string.Format(Loc.Get("IapPackHero"), 1);
                idx = Shop.IdxHeroes1;
                break;
            case ShopItem.PackOriental1:
                title = string.Format(Loc.Get("IapPackOriental"), 1);
                idx = Shop.IdxOriental1;
                break;
            case ShopItem.PackVillain1:
                title = string.Format(Loc.Get("IapPackVillain"), 1);
                idx = Shop.IdxVillains1;
                break;
            case ShopItem.PackWinter1:
                title = string.Format(Loc.Get("IapPackWinter"), 1);
                idx = Shop.IdxWinter1;
                break;
            case ShopItem.PackYummy1:
                title = string.Format(Loc.Get("IapPackYummy"), 1);
                idx = Shop.IdxYummy1;
                break;
            default:
                LogWrap.LogError("Could not find info for unhandled item " + Item.ToString());
                break;
        }

        // Each avatar index is turned into a localized name on its own line. For example, a pack
        // with three indices gives three lines.
        for (int i = 0; i < idx.Length; i++)
        {
            sb.AppendLine(Loc.Get(Avatars.GetDefinition(idx[i]).Name));
        }

        EventManager.FireModalMsg(new ModalMsgEventArgs(false, title, sb.ToString(), ModalMsgId.None));
    }
}
