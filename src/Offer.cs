public static class Offer
{
    /// <summary>
    /// Opens the shop on one random avatar pack that is still locked.
    /// </summary>
    public static void Activate()
    {
        // get a list of all avatar packs not unlocked
        System.Collections.Generic.List<ShopItem> packNotUnlocked = new System.Collections.Generic.List<ShopItem>();
        foreach ( ShopItem item in System.Enum.GetValues( typeof( ShopItem ) ) ) {
            if ( !Shop.IsAvatarPackUnlocked( item ) )
                packNotUnlocked.Add( item );
        }
        // exclude Shield 1000 from the list - may potentially have no browser links
        packNotUnlocked.Remove( ShopItem.Shield1000 );
        // pick a pack at random from these and open the shop to it
        EventManager.FireShop( new ShopEventArgs( new ShopItem[] { packNotUnlocked[UnityEngine.Random.Range( 0, packNotUnlocked.Count )] }, null ) );
    }

    public static bool IsAvailable()
    {
        // The offer needs an initialised shop and then passes about one call in ten.
        return Shop.IsInit() && UnityEngine.Random.Range( 0f, 1f ) <= 0.1f;
    }
}
