using System;
using Crystal;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Main class for handling IAPs, described in its own life cycle
/// https://docs.unity3d.com/Manual/UnityIAPPurchasingAPI.html
/// </summary>
public class Shop : MonoBehaviour, IStoreListener
{
    
    #region Fields and Properties

    /// <summary>
    /// The store controller that manages all IAPs for us
    /// </summary>
    private static IStoreController StoreController;

    /// <summary>
    /// The store-specific IAP subsystems
    /// </summary>
    private static IExtensionProvider StoreExtensions;

    /// <summary>
    /// The IAP product IDs handled by this class
    /// </summary>
    public const string PrefixAvatar = "avatar";
    public const string PrefixPack = "pack";
    public const string PrefixShield = "shield";

    /// <summary>
    /// The number of avatars in each avatar pack
    /// </summary>
    public const int PackCount = 8;
    public static readonly int[] IdxAnimals1 = { 4, 5, 8, 15, 25, 27, 28, 29 };
    public static readonly int[] IdxAnimals2 = { 68, 69, 70, 71, 72, 73, 74, 75 };
    public static readonly int[] IdxAnime1 = { 53, 54, 55, 56, 57, 58, 59, 60 };
    public static readonly int[] IdxHeroes1 = { 2, 3, 10, 12, 14, 17, 18, 19 };
    public static readonly int[] IdxOriental1 = { 76, 77, 78, 79, 80, 82, 83, 84 };
    public static readonly int[] IdxVillains1 = { 13, 16, 20, 21, 22, 23, 24, 31 };
    public static readonly int[] IdxHalloween1 = { 36, 37, 38, 39, 40, 41, 42, 43 };
    public static readonly int[] IdxWinter1 = { 45, 46, 47, 48, 49, 50, 51, 52 };
    public static readonly int[] IdxYummy1 = { 6, 7, 11, 63, 64, 65, 66, 67 };

    /// <summary>
    /// Tizen product ID used where no product exists
    /// </summary>
    private const string PidTosError = "000000000000";

    /// <summary>
    /// Tizen store product IDs of the avatars, indexed by avatar shop index
    /// </summary>
    private static string[] AvatarPidsTos = new string[]
    {
        PidTosError,
        PidTosError,
        "000000608028",
        "000000608029",
        "000000608030",
        "000000608031",
        "000000608032",
        "000000608033",
        "000000608034",
        "000000608035",
        "000000608036",
        "000000608037",
        "000000608038",
        "000000608039",
        "000000608040",
        "000000608041",
        "000000608042",
        "000000608043",
        "000000608044",
        "000000608045",
        "000000608046",
        "000000608047",
        "000000608048",
        "000000608049",
        "000000608050",
        "000000608051",
        "000000608052",
        "000000608053",
        "000000608054",
        "000000608055",
        "000000608056",
        "000000608057",
        "000000608058",
        "000000608059",
        "000000608060",
        "000000608061",
        "000000000001",
        "000000000002",
        "000000000003",
        "000000000004",
        "000000000005",
        "000000000006",
        "000000000007",
        "000000000008",
        PidTosError,
        "000000000010",
        "000000000011",
        "000000000012",
        "000000000013",
        "000000000014",
        "000000000015",
        "000000000016",
        "000000000017",
        "000000000018",
        "000000000019",
        "000000000020",
        "000000000021",
        "000000000022",
        "000000000023",
        "000000000024",
        "000000000025",
        PidTosError,
        "000000000027",
        "000000000028",
        "000000000029",
        "000000000030",
        "000000000031",
        "000000000032",
        "000000000033",
        "000000000034",
        "000000000035",
        "000000000036",
        "000000000037",
        "000000000038",
        "000000000039",
        "000000000040",
        "000000000041",
        "000000000042",
        "000000000043",
        "000000000044",
        "000000000045",
        "000000000046",
        "000000000047",
        "000000000048",
        "000000000049",
        "000000000050"
    };

    
    /// <summary>
    /// Time in seconds since the start of the game at which the store finished initialising
    /// </summary>
    private float InitTime;

    /// <summary>
    /// Value in seconds that sets the window of time for whether purchases can be observed as restored
    /// </summary>
    private const float RestoreThreshold = 0.1f;
    
    /// <summary>
    /// iOS specific check to see if purchases are being restored
    /// </summary>
    private bool IsRestoringPurchasesIos;
    
    /// <summary>
    /// Running monitor to see whether any IAP has been purchased, written to the player prefs
    /// </summary>
    private static bool IsIapOwned;
    
    /// <summary>
    /// Wait ID used on iOS while a restore is in progress
    /// </summary>
    public const string RestoreIosId = "Restore Purchases iOS";

    #endregion

    
    #region Life Cycle

    /// <summary>
    /// Start is called before the first frame update
    /// </summary>
    private void Start()
    {
        XInput.PxlThreshOverride();
        Init();
    }

    #endregion

    
    #region Interface

    /// <summary>
    /// Get the overall percentage discount on price arising from a bundle purchase,
    /// e.g. a pack compared to buying its avatars one by one
    /// </summary>
    /// <param name="item">The shop item</param>
    /// <returns>Produces "-25%", "-50%", etc</returns>
    public static string GetDiscount(ShopItem item)
    {
        string res = string.Empty;
        switch (item)
        {
            case ShopItem.PackAnimal1:
            case ShopItem.PackAnimal2:
            case ShopItem.PackAnime1:
            case ShopItem.PackHalloween1:
            case ShopItem.PackHero1:
            case ShopItem.PackOriental1:
            case ShopItem.PackVillain1:
            case ShopItem.PackWinter1:
            case ShopItem.PackYummy1:
                res = IsInit() && !Application.isEditor
                    ? GetDiscount(GetPrice(item), GetPrice(2) * PackCount) : "-50%";
                break;
            case ShopItem.Shield10:
                res = string.Empty;
                break;
            case ShopItem.Shield100:
                res = IsInit() && !Application.isEditor
                    ? GetDiscount(GetPrice(item), GetPrice(ShopItem.Shield10) * 10) : "-50%";
                break;
            case ShopItem.Shield1000:
                res = IsInit() && !Application.isEditor
                    ? GetDiscount(GetPrice(item), GetPrice(ShopItem.Shield10) * 100) : "-66%";
                break;
            default:
                LogWrap.LogError("Could not determine discount for unhandled shop item " + item);
                break;
        }
        return res;
    }

    
    /// <summary>
    /// Calculate a discount from pair of monetary values
    /// </summary>
    /// <param name="discounted"></param>
    /// <param name="normal"></param>
    /// <returns></returns>
    private static string GetDiscount(decimal discounted, decimal normal)
    {
        return normal == 0 || normal < discounted ?
            GetDiscount(0m) : GetDiscount((1 - (discounted / normal)) * 100);
    }

    
    /// <summary>
    /// Calculate a discount from percentage value
    /// </summary>
    /// <param name="rate">The percentage</param>
    /// <returns></returns>
    private static string GetDiscount(decimal rate)
    {
        return rate == 0 ? string.Empty : $"-{(int)Math.Round(rate)}%";
    }
    
    
    /// <summary>
    /// Get a shop product ID from the native enum
    /// </summary>
    /// <param name="item">The shop item</param>
    /// <returns>The string value</returns>
    private static string GetPid(ShopItem item)
    {
        return item.ToString().ToLower();
    }


    /// <summary>
    /// Get a shop product ID from the avatar shop index
    /// </summary>
    /// <param name="avatarIdx">The avatar shop index</param>
    /// <returns>The string value, starting with the prefix PrefixAvatar</returns>
    private static string GetPid(int avatarIdx)
    {
        return PrefixAvatar + $"{avatarIdx:d3}";
    }


    /// <summary>
    /// Get a shop product ID for Tizen
    /// </summary>
    /// <param name="item">The native enum</param>
    /// <returns>The string value for that platform</returns>
    private static string GetPidTos(ShopItem item)
    {
        switch (item)
        {
            case ShopItem.PackAnimal1:
                return "000000608025";
            case ShopItem.PackAnimal2:
                return "100000000003";
            case ShopItem.PackAnime1:
                return "100000000004";
            case ShopItem.PackHalloween1:
                return "100000000001";
            case ShopItem.PackHero1:
                return "000000608026";
            case ShopItem.PackOriental1:
                return "100000000005";
            case ShopItem.PackVillain1:
                return "000000608027";
            case ShopItem.PackWinter1:
                return "100000000002";
            case ShopItem.PackYummy1:
                return "100000000006";
            case ShopItem.Shield10:
                return "000000608021";
            case ShopItem.Shield100:
                return "000000608023";
            case ShopItem.Shield1000:
                return "000000608024";
            default:
                LogWrap.LogError("Unhandled product ID on Tizen: " + item);
                return PidTosError;
        }
    }


    /// <summary>
    /// Get a shop product ID for Tizen
    /// </summary>
    /// <param name="avatarIdx">The avatar shop index</param>
    /// <returns>The string value for that platform</returns>
    private static string GetPidTos(int avatarIdx)
    {
        if (avatarIdx >= 0 && avatarIdx < AvatarPidsTos.Length)
        {
            return AvatarPidsTos[avatarIdx];
        }

        LogWrap.LogError("Unhandled avatar index on Tizen: " + avatarIdx);
        return PidTosError;
    }

    
    /// <summary>
    /// Get the numeric representation of a product's cost from the shop as a decimal
    /// </summary>
    /// <param name="item">The shop item</param>
    /// <returns>The price</returns>
    private static decimal GetPrice(ShopItem item)
    {
        return GetPrice(GetPid(item));
    }

    
    /// <summary>
    /// Get the numeric representation of a product's cost from the shop as a decimal
    /// </summary>
    /// <param name="avatarIdx">The avatar shop index</param>
    /// <returns>The price</returns>
    private static decimal GetPrice(int avatarIdx)
    {
        return Avatars.IsPurchasable(avatarIdx) ? GetPrice(GetPid(avatarIdx)) : 0;
    }
    
    
    /// <summary>
    /// Get the numeric representation of a product's cost via its ID string as a decimal
    /// </summary>
    /// <param name="productId">The name of the product space</param>
    /// <returns>The price</returns>
    private static decimal GetPrice(string productId)
    {
        return IsInit() ? StoreController.products.WithID(productId).metadata.localizedPrice : 0;
    }
    
    
    /// <summary>
    /// Get the numeric representation of a product's cost from the shop as a string
    /// </summary>
    /// <param name="item">The shop item</param>
    /// <returns>The price, e.g. "$1.99"</returns>
    public static string GetPriceString(ShopItem item)
    {
        return GetPriceString(GetPid(item));
    }

    
    /// <summary>
    /// Get the numeric representation of a product's cost from the shop as a string
    /// </summary>
    /// <param name="avatarIdx">The avatar shop index</param>
    /// <returns>The price, e.g. "$1.99"</returns>
    public static string GetPriceString(int avatarIdx)
    {
        return Avatars.IsPurchasable(avatarIdx) ? GetPriceString(GetPid(avatarIdx)) : string.Empty;
    }

    
    /// <summary>
    /// Get the numeric representation of a product's cost via its ID string as a string
    /// </summary>
    /// <param name="productId">The name of the product space</param>
    /// <returns>The price, e.g. "$1.99"</returns>
    private static string GetPriceString(string productId)
    {
        return IsInit() ? StoreController.products.WithID(productId).metadata.localizedPriceString : string.Empty;
    }

    
    /// <summary>
    /// Get the settings for a product in the store
    /// </summary>
    /// <param name="item">The shop item</param>
    /// <returns>The product's settings</returns>
    public static Product GetProduct(ShopItem item)
    {
        return GetProduct(GetPid(item));
    }


    /// <summary>
    /// Get the settings for a product in the store
    /// </summary>
    /// <param name="avatarIdx">The avatar shop index</param>
    /// <returns>The product's settings</returns>
    public static Product GetProduct(int avatarIdx)
    {
        return GetProduct(GetPid(avatarIdx));
    }

    
    /// <summary>
    /// Get the settings for a product via its ID string
    /// </summary>
    /// <param name="productId">The name of the product space</param>
    /// <returns>The product's settings</returns>
    private static Product GetProduct(string productId)
    {
        return IsInit() ? StoreController.products.WithID(productId) : null;
    }

    
    /// <summary>
    /// Test whether the product pegged to this shop item is any of the avatar bundles
    /// </summary>
    /// <param name="item">The shop item</param>
    /// <returns>State</returns>
    public static bool IsAvatarPack(ShopItem item)
    {
        return GetPid(item).StartsWith(PrefixPack);
    }

    
    /// <summary>
    /// Test whether the avatar bundles were purchased and have unlocked all avatars indexed in it
    /// </summary>
    /// <param name="item">The shop item</param>
    /// <returns>State</returns>
    public static bool IsAvatarPackUnlocked(ShopItem item)
    {
        bool res = false;
        
        if (GetPid(item).StartsWith(PrefixPack))
        {
            if (item == ShopItem.PackAnimal1)
            {
                res = Avatars.IsUnlocksOwned(IdxAnimals1);
            }
            else if (item == ShopItem.PackAnimal2)
            {
                res = Avatars.IsUnlocksOwned(IdxAnimals2);
            }
            else if (item == ShopItem.PackAnime1)
            {
                res = Avatars.IsUnlocksOwned(IdxAnime1);
            }
            else if (item == ShopItem.PackHalloween1)
            {
                res = Avatars.IsUnlocksOwned(IdxHalloween1);
            }
            else if (item == ShopItem.PackHero1)
            {
                res = Avatars.IsUnlocksOwned(IdxHeroes1);
            }
            else if (item == ShopItem.PackOriental1)
            {
                res = Avatars.IsUnlocksOwned(IdxOriental1);
            }
            else if (item == ShopItem.PackVillain1)
            {
                res = Avatars.IsUnlocksOwned(IdxVillains1);
            }
            else if (item == ShopItem.PackWinter1)
            {
                res = Avatars.IsUnlocksOwned(IdxWinter1);
            }
            else if (item == ShopItem.PackYummy1)
            {
                res = Avatars.IsUnlocksOwned(IdxYummy1);
            }
            else
            {
                LogWrap.LogError($"Unhandled avatar pack cannot be checked for avatar unlocks - {item}");
            }
        }

        return res;
    }

    
    /// <summary>
    /// Test whether the IAP system is supported on this platform
    /// </summary>
    /// <returns>State</returns>
    public static bool IsSupported()
    {
        return Application.platform != RuntimePlatform.TizenPlayer;
    }
    

    #endregion


    #region IAP

    /// <summary>
    /// Called when this class initialises itself, create the container building block,
    /// add the IAPs to it, connect them with store-specific IDs
    /// </summary>
    public void Init()
    {
        if (!IsInit() && IsSupported())
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
            for (var i = 0; i < Avatars.GetTotal(); i++)
            {
                if (Avatars.IsPurchasable(i))
                {
                    builder.AddProduct(GetPid(i), ProductType.NonConsumable, new IDs { { GetPidTos(i), "TizenStore" } });
                }
            }

            builder.AddProduct(GetPid(ShopItem.PackAnimal1), ProductType.NonConsumable,
                new IDs { { GetPidTos(ShopItem.PackAnimal1), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.PackAnimal2), ProductType.NonConsumable,
                new IDs { { GetPidTos(ShopItem.PackAnimal2), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.PackAnime1), ProductType.NonConsumable,
                new IDs { { GetPidTos(ShopItem.PackAnime1), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.PackHalloween1), ProductType.NonConsumable,
                new IDs { { GetPidTos(ShopItem.PackHalloween1), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.PackHero1), ProductType.NonConsumable,
                new IDs { { GetPidTos(ShopItem.PackHero1), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.PackOriental1), ProductType.NonConsumable,
                new IDs { { GetPidTos(ShopItem.PackOriental1), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.PackVillain1), ProductType.NonConsumable,
                new IDs { { GetPidTos(ShopItem.PackVillain1), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.PackWinter1), ProductType.NonConsumable,
                new IDs { { GetPidTos(ShopItem.PackWinter1), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.PackYummy1), ProductType.NonConsumable,
                new IDs { { GetPidTos(ShopItem.PackYummy1), "TizenStore" } });

            builder.AddProduct(GetPid(ShopItem.Shield10), ProductType.Consumable,
                new IDs { { GetPidTos(ShopItem.Shield10), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.Shield100), ProductType.Consumable,
                new IDs { { GetPidTos(ShopItem.Shield100), "TizenStore" } });
            builder.AddProduct(GetPid(ShopItem.Shield1000), ProductType.Consumable,
                new IDs { { GetPidTos(ShopItem.Shield1000), "TizenStore" } });

            if (Settings.Xiaomi)
            {
                //Xiaomi builds do not initialise Unity IAP here
            }
            else
            {
                //kicks off the initialisation process, which will call back based on result
                UnityPurchasing.Initialize(this, builder);
            }
            
            IsIapOwned = Convert.ToBoolean(PlayerPrefs.GetInt("ffc32000"));
        }
    }
    
    
    /// <summary>
    /// Test whether the shop was initialized
    /// </summary>
    /// <returns>State</returns>
    public static bool IsInit()
    {
        return StoreController != null && StoreExtensions != null;
    }

    
    /// <summary>
    /// Request the IAP system to begin the purchase process
    /// </summary>
    /// <param name="item">Product to buy</param>
    /// <remarks>
    /// Clients for each store, e.g. iOS, remain unaware of specific product IDs hidden
    /// behind these named generic values (the 'friendly name' system of IAPs)
    /// </remarks>
    public void BuyProduct(ShopItem item)
    {
        BuyProductId(GetPid(item));
    }


    /// <summary>
    /// Request the IAP system to begin the purchase process
    /// </summary>
    /// <param name="avatarIdx">Product to buy, the avatar shop index</param>
    /// <remarks>
    /// Clients for each store, e.g. iOS, remain unaware of specific product IDs hidden
    /// behind these named generic values (the 'friendly name' system of IAPs)
    /// </remarks>
    public void BuyProduct(int avatarIdx)
    {
        BuyProductId(GetPid(avatarIdx));
    }
    
    
    /// <summary>
    /// Ask the store to buy the product named by the ID, behind a wait overlay that the store's
    /// answer removes; the product is granted in ProcessPurchase
    /// </summary>
    /// <param name="productId">The name of the product space</param>
    private void BuyProductId(string productId)
    {
        if (IsInit())
        {
            EventManager.FireWait(new WaitEventArgs(true, productId));
            StoreController.InitiatePurchase(productId);
        }
        else
        {
            EventManager.FireModalMsg(new ModalMsgEventArgs(true, "Err", "ErrStore"));
            Init();
        }
    }


    /// <summary>
    /// Called to request restoration of purchased items
    /// </summary>
    public void RestorePurchases()
    {
        if (IsInit())
        {
            // Restoring purchases is only done on Apple platforms
            if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                var apple = StoreExtensions.GetExtension<IAppleExtensions>();
                IsRestoringPurchasesIos = true;
                EventManager.FireWait(new WaitEventArgs(true, RestoreIosId));
                LogWrap.Log(LogCat.Game, $"Request to restore purchases is starting at {Time.time}");
                apple.RestoreTransactions((success) =>
                {
                    IsRestoringPurchasesIos = false;
                    EventManager.FireWait(new WaitEventArgs(false, RestoreIosId));
                    EventManager.FireModalMsg(new ModalMsgEventArgs(true, success ? "Store" : "Err",
                        success ? "RestoreT" : "RestoreF"));
                    LogWrap.LogFormat(LogCat.Game, "Restore purchases result was {0} at {1}",
                        success, Time.time);
                });
            }
        }
        else
        {
            EventManager.FireModalMsg(new ModalMsgEventArgs(true, "Err", "ErrStore"));
            Init();
        }
    }


    /// <summary>
    /// Getter for whether an IAP was purchased
    /// </summary>
    /// <returns>State</returns>
    public static bool GetIapOwned()
    {
        return IsIapOwned;
    }

    
    /// <summary>
    /// Setter for whether an IAP was purchased, writes that state to the player prefs
    /// </summary>
    public static void SetIapOwned()
    {
        if (!IsIapOwned)
        {
            IsIapOwned = true;
            PlayerPrefs.SetInt("ffc32000", Convert.ToInt32(IsIapOwned));
        }
    }
    
    #endregion


    #region IStoreListener

    /// <summary>
    /// Called when Unity IAP has been initialised properly, sets up app state for features
    /// </summary>
    /// <param name="controller">The active controller</param>
    /// <param name="extensions">The active store IAP provider</param>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        StoreController = controller;
        StoreExtensions = extensions;
        InitTime = Time.time;
        LogWrap.Log(LogCat.Game, $"Store initialised at {InitTime}");
    }


    /// <summary>
    /// Called when Unity IAP fails to initialise
    /// </summary>
    /// <param name="error">The error</param>
    /// <remarks>
    /// https://docs.unity3d.com/Manual/UnityIAPSettingUp.html
    /// Error list:
    /// - PurchasingUnavailable (purchases are disabled by user/parent controls)
    /// - NoProductsAvailable (IAP cannot fetch products, possible issue with products setup)
    /// - AppNotKnown (game not in platform store)
    /// </remarks>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        LogWrap.LogError($"Store initialisation failed: {error}");
    }

    
    /// <summary>
    /// Called when a purchase completes, grants the product and records analytics
    /// unless the purchase was a restored one.
    /// Because processing purchases is potentially asynchronous on certain platforms e.g. Apple,
    /// Unity IAP defers confirmation of processing to a separate method.
    /// </summary>
    /// <param name="args">Details on the product just purchased</param>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string purchasedItem = args.purchasedProduct.definition.id;
        LogWrap.LogFormat(LogCat.Game,"Purchase is processing for product ID {0}, hasReceipt {1}, transactionID {2}",
            purchasedItem, args.purchasedProduct.hasReceipt, args.purchasedProduct.transactionID);

        ProcessPurchase(purchasedItem);
        EventManager.FireWait(new WaitEventArgs(false, purchasedItem));
        EventManager.FirePurchased(new PurchasedEventArgs(purchasedItem));
        
        if (!IsRestoredPurchase())
        {
            AnalyticsManager.Purchase(purchasedItem);
        }
        else
        {
            LogWrap.LogFormat(LogCat.Game, "Product {0} purchased at {1}, init time {2}, diff {3}, IsRPiOS {4} - this is a restored purchase, analytics were not recorded",
                purchasedItem, Time.time, InitTime, Time.time - InitTime, IsRestoringPurchasesIos);
        }
        
        return PurchaseProcessingResult.Complete;
    }

    
    /// <summary>
    /// Wrapped by both the IAP processing mechanism and the duplicate transaction handling, which doesn't
    /// fire analytics
    /// </summary>
    /// <param name="productId">The name of the product space</param>
    private void ProcessPurchase(string productId)
    {
        if (productId.StartsWith(PrefixAvatar))
        {
            var avatarIdx = Convert.ToInt32(productId.Substring(PrefixAvatar.Length));
            Avatars.SetUnlocks(avatarIdx);

            if (avatarIdx == Avatars.Idx)
            {
                Avatars.FireNewSelection();
            }
        }
        else if (productId.StartsWith(PrefixPack))
        {
            if (String.Equals(productId, GetPid(ShopItem.PackAnimal1), StringComparison.OrdinalIgnoreCase))
            {
                Avatars.SetUnlocks(IdxAnimals1);
            }
            else if (String.Equals(productId, GetPid(ShopItem.PackAnimal2), StringComparison.OrdinalIgnoreCase))
            {
                Avatars.SetUnlocks(IdxAnimals2);
            }
            else if (String.Equals(productId, GetPid(ShopItem.PackAnime1), StringComparison.OrdinalIgnoreCase))
            {
                Avatars.SetUnlocks(IdxAnime1);
            }
            else if (String.Equals(productId, GetPid(ShopItem.PackHalloween1), StringComparison.OrdinalIgnoreCase))
            {
                Avatars.SetUnlocks(IdxHalloween1);
            }
            else if (String.Equals(productId, GetPid(ShopItem.PackHero1), StringComparison.OrdinalIgnoreCase))
            {
                Avatars.SetUnlocks(IdxHeroes1);
            }
            else if (String.Equals(productId, GetPid(ShopItem.PackOriental1), StringComparison.OrdinalIgnoreCase))
            {
                Avatars.SetUnlocks(IdxOriental1);
            }
            else if (String.Equals(productId, GetPid(ShopItem.PackVillain1), StringComparison.OrdinalIgnoreCase))
            {
                Avatars.SetUnlocks(IdxVillains1);
            }
            else if (String.Equals(productId, GetPid(ShopItem.PackWinter1), StringComparison.OrdinalIgnoreCase))
            {
                Avatars.SetUnlocks(IdxWinter1);
            }
            else if (String.Equals(productId, GetPid(ShopItem.PackYummy1), StringComparison.OrdinalIgnoreCase))
            {
                Avatars.SetUnlocks(IdxYummy1);
            }
            else
            {
                LogWrap.LogError($"Purchased an unhandled avatar pack {productId}"); 
            }
        }
        else if (productId.StartsWith(PrefixShield))
        {
            if (String.Equals(productId, GetPid(ShopItem.Shield10), StringComparison.OrdinalIgnoreCase))
            {
                EventManager.FireShieldShower(new ShieldShowerEventArgs(10));
            }
            else if (String.Equals(productId, GetPid(ShopItem.Shield100), StringComparison.OrdinalIgnoreCase))
            {
                EventManager.FireShieldShower(new ShieldShowerEventArgs(100, 5));
            }
            else if (String.Equals(productId, GetPid(ShopItem.Shield1000), StringComparison.OrdinalIgnoreCase))
            {
                EventManager.FireShieldShower(new ShieldShowerEventArgs(1000, 25));
            }
            else
            {
                LogWrap.LogError($"Purchased an unhandled shield pack {productId}"); 
            }
        }
        else
        {
            LogWrap.LogError($"Purchase failed - unrecognised product {productId}");
        }
        SetIapOwned();
    }


    /// <summary>
    /// Tells us if a positive response to a purchase was also a restored purchase versus a brand new purchase
    /// We don't want to fire analytics when purchases are restored.
    ///
    /// Purchases reported within a short time after the store initialised are treated as restored,
    /// as are all purchases reported while a restore is running on iOS.
    ///
    /// https://partner.steamgames.com/doc/features/microtransactions/implementation
    /// https://forum.unity.com/threads/creating-analytics-from-iap-in-steam-start-and-end-dates.490295/#post-3214906
    /// </summary>
    /// <returns>True if this is a restored purchase, not a new one</returns>
    private bool IsRestoredPurchase()
    {
        return IsRestoringPurchasesIos || Time.time - InitTime < RestoreThreshold;
    }
    
    /// <summary>
    /// Called when a purchase fails
    /// </summary>
    /// <param name="product">The product involved</param>
    /// <param name="failureReason">The Unity IAP enum message</param>
    /// <remarks>
    /// https://docs.unity3d.com/ScriptReference/Purchasing.PurchaseFailureReason.html
    /// </remarks>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Remove the wait wheel
        var productId = product.definition.id;
        EventManager.FireWait(new WaitEventArgs(false, productId));
        
        // Handle known cases
        
        // Unknown
        if (failureReason == PurchaseFailureReason.Unknown)
        {
            EventManager.FireModalMsg(new ModalMsgEventArgs(true, "Err", "ErrStore"));
        }

        // PurchasingUnavailable
        else if (failureReason == PurchaseFailureReason.PurchasingUnavailable)
        {
            EventManager.FireModalMsg(new ModalMsgEventArgs(true, "Err", "ErrPurchUn"));
        }
        
        // DuplicateTransaction
        // The product was already bought, so it is granted again
        else if (failureReason == PurchaseFailureReason.DuplicateTransaction)
        {
            LogWrap.LogFormat(LogCat.Game, "Duplicate transaction for product {0}. Restoring purchase now.", productId);
            ProcessPurchase(productId);
        }
        
        // Log all cases, including known ones
        LogWrap.LogErrorFormat("Purchase failed for product {0}. Reason: {1}.", product.definition.storeSpecificId, failureReason);
    }

    #endregion

}
