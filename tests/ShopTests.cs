using System.Linq;
using Crystal;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    /// <summary>
    /// The Shop component on the managers object lets the failure and restore callbacks be called
    /// directly.
    /// </summary>
    private static Shop Mgr => Scene.Managers.GetComponent<Shop>();

    /// <summary>
    /// Fires the shop event with the given items and no second argument, then returns every shop
    /// row in the scene.
    /// </summary>
    private static ShopItemMenu[] Open(params ShopItem[] items)
    {
        EventManager.FireShop(new ShopEventArgs(items, null));
        return Object.FindObjectsOfType<ShopItemMenu>();
    }

    private static Button Btn(ShopItemMenu row, int child) => row.transform.GetChild(child).GetComponent<Button>();

    private static string Icon(Component c) => c.GetComponentInChildren<Image>().sprite.name;

    /// <summary>
    /// Reads a text child of the most recently found modal message; child 0 holds the title and
    /// child 1 the body.
    /// </summary>
    private static string Text(int child) =>
        Object.FindObjectsOfType<ModalMsgMenu>().Last().transform.GetChild(child).GetComponent<Text>().text;

    [Fact]
    public void UnpaidPurchaseShowsWaitThenRemovesItAndGrantsNothing()
    {
        ShopItemMenu[] rows = Open(ShopItem.PackHero1, ShopItem.Shield10);
        Btn(rows[0], 2).onClick.Invoke();
        // The wait menu carries the lowercase product id of the item being bought.
        Assert.Equal("packhero1", Find<WaitMenu>().Id);
        // A pack's button locks while its purchase is pending; shields stay buyable.
        Assert.False(Btn(rows[0], 2).interactable);
        Assert.Equal("Locked", Icon(Btn(rows[0], 2)));
        // Without PayNextPurchase the purchase is not paid: one frame removes the wait menu and
        // grants nothing.
        Host.Frame();
        Assert.Null(Find<WaitMenu>());
        Btn(rows[1], 2).onClick.Invoke();
        Host.Frame();
        Assert.Null(Find<WaitMenu>());
        Assert.False(Shop.IsAvatarPackUnlocked(ShopItem.PackHero1));
        Assert.Equal(0, Shields.Total);
        // An unpaid purchase leaves the IAP-owned state off, and no pref is written under the key.
        Assert.False(Shop.GetIapOwned() || PlayerPrefs.HasKey("ffc32000"));
        Assert.True(Btn(rows[1], 2).interactable);
    }

    [Fact]
    public void PaidPurchasesGrantAvatarPackAndShieldsMarkIapOwnedAndRaisePurchased()
    {
        Host.Run(1);
        string bought = "";
        EventManager.OnPurchased += e => bought += e.ProductId + " ";
        // Selects avatar 2 and announces it, so the play button turns into a buy button showing
        // the Purchase icon.
        Avatars.SetIdx(2);
        Avatars.FireNewSelection();
        PlayBuy play = Find<PlayBuy>();
        Assert.Equal("Purchase", Icon(play));
        UnityPurchasing.PayNextPurchase();
        play.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("avatar002", Find<WaitMenu>().Id);
        Host.Frame();
        Assert.Null(Find<WaitMenu>());
        Assert.True(Avatars.IsUnlockOwned(2));
        Assert.Equal("Play", Icon(play));
        // A paid avatar unlock switches the icon back to Play and stores 1 under the IAP-owned
        // key.
        Assert.Equal(1, PlayerPrefs.GetInt("ffc32000"));
        foreach (ShopItemMenu row in Open(ShopItem.PackVillain1, ShopItem.Shield100))
        {
            UnityPurchasing.PayNextPurchase();
            Btn(row, 2).onClick.Invoke();
            Host.Frame();
        }
        Assert.True(Shop.IsAvatarPackUnlocked(ShopItem.PackVillain1));
        Assert.Equal(100, Shields.Total);
        // OnPurchased reports each product id in the order bought: one avatar, one pack and one
        // shield bundle.
        Assert.Equal("avatar002 packvillain1 shield100 ", bought);
        Assert.True(Shop.GetIapOwned());
        // Each of the three paid purchases produces exactly one analytics event.
        Assert.Equal(3, UnityEngine.Analytics.Analytics.Events.Count);
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));
    }

    [Fact]
    public void StoreHoldsEveryProductGivesDiscountsAnswersFailuresAndRestoresOnApple()
    {
        for (int i = 0; i < Avatars.GetTotal(); i++)
        {
            // Purchasable avatars must map to a non-consumable product. For the others, GetProduct
            // returns null, and the null-conditional gives null, which is never NonConsumable.
            Assert.Equal(Avatars.IsPurchasable(i), Shop.GetProduct(i)?.definition.type == ProductType.NonConsumable);
        }
        foreach (ShopItem item in System.Enum.GetValues(typeof(ShopItem)))
        {
            // Every shop item has a product: packs are non-consumable and all the other items are
            // consumable.
            Assert.Equal(Shop.IsAvatarPack(item) ? ProductType.NonConsumable : ProductType.Consumable,
                Shop.GetProduct(item).definition.type);
        }
        Assert.Equal("", Shop.GetDiscount(ShopItem.PackHero1));
        Host.IsEditor = true;
        // With the store up, no discount shows outside the editor. With IsEditor set, PackHero1
        // and Shield100 show -50%, Shield1000 shows -66% and Shield10 shows none.
        Assert.Equal("-50%", Shop.GetDiscount(ShopItem.PackHero1));
        Assert.Equal("", Shop.GetDiscount(ShopItem.Shield10));
        Assert.Equal("-50%", Shop.GetDiscount(ShopItem.Shield100));
        Assert.Equal("-66%", Shop.GetDiscount(ShopItem.Shield1000));

        Product pack = Shop.GetProduct(ShopItem.PackAnime1);
        Mgr.OnPurchaseFailed(pack, PurchaseFailureReason.Unknown);
        Assert.Equal(Loc.Get("ErrStore"), Text(1));
        Mgr.OnPurchaseFailed(pack, PurchaseFailureReason.PurchasingUnavailable);
        Assert.Equal(Loc.Get("ErrPurchUn"), Text(1));
        Assert.False(Shop.IsAvatarPackUnlocked(ShopItem.PackAnime1));
        Mgr.OnPurchaseFailed(pack, PurchaseFailureReason.DuplicateTransaction);
        // A duplicate transaction is treated as a past purchase: it unlocks the pack and marks IAP
        // as owned, whereas the other two reasons only show an error.
        Assert.True(Shop.IsAvatarPackUnlocked(ShopItem.PackAnime1) && Shop.GetIapOwned());

        Mgr.RestorePurchases();
        // Restoring off Apple platforms adds no third modal, so the count stays at the two error
        // messages.
        Assert.Equal(2, Count<ModalMsgMenu>());
        Host.Platform = RuntimePlatform.IPhonePlayer;
        Mgr.RestorePurchases();
        // On iPhone, a restore shows the Store title with the RestoreT body and no wait menu.
        Assert.Equal(Loc.Get("Store") + Loc.Get("RestoreT"), Text(0) + Text(1));
        Assert.Null(Find<WaitMenu>());
    }

    [Fact]
    public void WithoutStoreDiscountsDefaultOfferIsOffAndBuyingShowsErrorAndInitsAgain()
    {
        // A start whose store does not come up.
        Host.Reset(typeof(Shop).Assembly);
        // The Xiaomi flag is set before Scene.Build, and this start leaves the store
        // uninitialised.
        Settings.Xiaomi = true;
        Scene.Build();
        Host.Frame();
        Assert.False(Shop.IsInit());
        Assert.Equal("-50%", Shop.GetDiscount(ShopItem.PackYummy1));
        Assert.Equal("-66%", Shop.GetDiscount(ShopItem.Shield1000));
        // Without a store, none of 100 offer checks succeeds.
        Assert.DoesNotContain(true, Enumerable.Range(0, 100).Select(i => Offer.IsAvailable()));
        Settings.Xiaomi = false;
        Btn(Open(ShopItem.Shield10).Last(), 2).onClick.Invoke();
        Assert.Equal(Loc.Get("ErrStore"), Text(1));
        Assert.Null(Find<WaitMenu>());
        // With the flag cleared, buying shows the store error at once, without a wait menu, and
        // initialises the store again.
        Assert.True(Shop.IsInit());
    }

    [Fact]
    public void ShopRowsShowNewInfoAndOwnedStatesInfoListsNamesCloseRaisesSelection()
    {
        Avatars.SetUnlocks(Shop.IdxHeroes1);
        Host.IsEditor = true;
        ShopItem[] all = (ShopItem[])System.Enum.GetValues(typeof(ShopItem));
        ShopItemMenu[] rows = Open(all);
        // Rows come back in enum order, one for each of the 12 shop items.
        Assert.Equal(12, rows.Length);
        for (int i = 0; i < 12; i++)
        {
            Transform t = rows[i].transform;
            Assert.Equal(all[i].ToString(), Icon(t));
            Assert.Equal(Shop.GetDiscount(all[i]), t.GetChild(1).GetComponent<Text>().text);
            Assert.Equal(all[i] == ShopItem.PackOriental1, t.GetChild(3).gameObject.activeSelf);
            Assert.Equal(Shop.IsAvatarPack(all[i]), t.GetChild(4).gameObject.activeSelf);
            // With the Heroes 1 avatars unlocked, PackHero1 is the only owned item: its button is
            // disabled and shows the Owned icon.
            Assert.Equal(all[i] != ShopItem.PackHero1, Btn(rows[i], 2).interactable);
            Assert.Equal(all[i] == ShopItem.PackHero1 ? "Owned" : "Purchase", Icon(t.GetChild(2)));
        }
        Btn(rows[(int)ShopItem.PackHero1], 4).onClick.Invoke();
        Assert.Equal("Hero Pack 1", Text(0));
        // The info button lists the avatar names in the pack, one per line, in a modal titled with
        // the pack name.
        Assert.Equal("Avatar 2\nAvatar 3\nAvatar 10\nAvatar 12\nAvatar 14\nAvatar 17\nAvatar 18\nAvatar 19\n", Text(1));

        int sel = 0, closed = 0;
        EventManager.OnAvatar += e => sel++;
        EventManager.OnShopClose += () => closed++;
        Avatars.SetIdx(4);
        Find<ShopMenu>().Deactivate();
        // Each close raises OnShopClose; closing with avatar index 4 raises no selection event.
        Assert.Equal((0, 1), (sel, closed));
        Avatars.SetIdx(2);
        Open(ShopItem.Shield10);
        Find<ShopMenu>().Deactivate();
        // After the index changes to 2, closing raises one OnAvatar, and both shop menus are gone.
        Assert.Equal((1, 2), (sel, closed));
        Assert.Equal(0, Count<ShopMenu>());
    }

    [Fact]
    public void OfferOpensShopOnOneLockedItemNeverShield1000AndIsAvailableAboutOneInTen()
    {
        UnityEngine.Random.InitState(7);
        // With seed 7, 60 to 140 of 1000 checks are expected to pass, i.e. about one in ten.
        Assert.InRange(Enumerable.Range(0, 1000).Count(i => Offer.IsAvailable()), 60, 140);
        Avatars.SetUnlocks(Shop.IdxHeroes1);
        for (int i = 0; i < 200; i++)
        {
            Offer.Activate();
        }
        Assert.Equal(200, Count<ShopMenu>());
        string[] shown = Object.FindObjectsOfType<ShopItemMenu>().Select(r => Icon(r)).ToArray();
        Assert.Equal(200, shown.Length);
        // 200 activations open 200 single-row shops. Of the 12 items, the 10 other than Shield1000
        // and the owned PackHero1 each appear.
        Assert.Equal(10, shown.Distinct().Count());
        Assert.DoesNotContain("Shield1000", shown);
        Assert.DoesNotContain("PackHero1", shown);
    }
}
