/*
 * Grants one-off login bonuses tied to the current Settings.Version. The avatar and currency
 * checks write an encrypted 1 under a PlayerPrefs key before rewarding, so each key pays out at
 * most once, even when nothing is actually awarded. The shop check has no key and opens the shop
 * each time it runs while its pack is still locked. The three public entry points cover startup,
 * the what's-new stage and the stage after it. CheckFireworks reads the static Awarded flag set by
 * an avatar award, so it only has an effect after a startup check has awarded one.
 */
using Crystal;

public static class LoginBonus
{
    public const int VerVersus = 4;
    public const int VerHallo = 6;
    public const int VerDamsel = 7;
    public const int VerWinter = 8;
    public const int VerHallo2 = 11;
    public const int VerAnime = 12;
    public const int VerBowls = 13;
    public const int VerYummy = 14;
    public const int VerWinter2 = 15;
    public const int VerAnimal2 = 16;
    public const int VerOriental = 17;

    private static bool Awarded;

    public static void CheckCurrentStartup()
    {
        // ownedLimit 1 means an avatar is only awarded if the player owns none of the pack.
        CheckAvatar( VerOriental, "ffc12010", Shop.IdxOriental1, 1 );
    }

    public static void CheckCurrentWhatsNew()
    {
        CheckShop( VerOriental, ShopItem.PackOriental1 );
    }

    public static void CheckCurrentPostWhatsNew()
    {
        CheckFireworks();
    }

    private static void CheckAvatar( int ver, string key, int[] pack, int ownedLimit = 8 )
    {
        // The key is stored before awarding, so a player who owns the whole pack or is over the
        // limit is never checked again.
        if ( Settings.Version == ver && !UnityEngine.PlayerPrefs.HasKey( key ) )
        {
            UnityEngine.PlayerPrefs.SetString( key, Crypto.EncryptInt32( 1 ) );
            AwardRandomAvatar( pack, ownedLimit );
        }
    }

    private static void CheckShop( int ver, ShopItem item )
    {
        // Has no PlayerPrefs key, so the shop opens on every call while the version matches and
        // the pack is locked.
        if ( Settings.Version == ver && !Shop.IsAvatarPackUnlocked( item ) )
            EventManager.FireShop( new ShopEventArgs( new ShopItem[] { item }, null ) );
    }

    private static void CheckCurrency( int ver, string key, Currency curr, int amt, int iconRep = 0 )
    {
        if ( Settings.Version == ver && !UnityEngine.PlayerPrefs.HasKey( key ) )
        {
            UnityEngine.PlayerPrefs.SetString( key, Crypto.EncryptInt32( 1 ) );
            switch ( curr )
            {
            case Currency.Coins:
                EventManager.FireCoinShower( new CoinShowerEventArgs( amt, iconRep, true ) );
                break;
            case Currency.Shield:
                EventManager.FireShieldShower( new ShieldShowerEventArgs( amt, iconRep, true ) );
                break;
            default:
                LogWrap.LogError( "Unhandled currency in login bonus: " + curr.ToString() );
                break;
            }
        }
    }

    /// <summary>
    /// Builds consecutive indexes. For example, startIdx 10 and range 3 give 10, 11, 12. The array
    /// overload then runs with its default ownedLimit of 8.
    /// </summary>
    private static void AwardRandomAvatar( int startIdx, int range )
    {
        int[] avatarIndexes = new int[range];
        for ( int i = 0; i < range; i++ )
            avatarIndexes[i] = startIdx + i;
        AwardRandomAvatar( avatarIndexes );
    }

    private static void AwardRandomAvatar( int[] avatarIndexes, int ownedLimit = 8 )
    {
        // only give avatars the user hasn't unlocked yet
        System.Collections.Generic.List<int> unownedIndexes = new System.Collections.Generic.List<int>();
        for ( int i = 0; i < avatarIndexes.Length; i++ )
            if ( !Avatars.IsUnlockOwned( avatarIndexes[i] ) )
                unownedIndexes.Add( avatarIndexes[i] );

        if ( unownedIndexes.Count > 0 ) {
            // For example, with a 4-avatar pack, 1 of them owned and ownedLimit 1, ownedCount is 1
            // and 1 < 1 fails, so nothing is awarded.
            int ownedCount = avatarIndexes.Length - unownedIndexes.Count;
            if ( ownedCount < ownedLimit ) {
                // The integer Random.Range excludes its maximum, so any unowned index can be
                // picked.
                int idx = unownedIndexes[UnityEngine.Random.Range( 0, unownedIndexes.Count )];
                Avatars.SetUnlocks( new int[] { idx } );
                Avatars.SetIdx( idx ); // auto-select the new avatar
                Awarded = true;

                LogWrap.Log( LogCat.Game, "Unowned avatars for login bonus: " + Util.ListToString( unownedIndexes, "," ) );
                LogWrap.Log( LogCat.Game, "Awarded login bonus avatar: " + (AvatarRsc)idx );
            }
            else {
                LogWrap.Log( LogCat.Game, "Player has exceeded the login bonus avatar limit - none awarded" );
            }
        }
        else {
            LogWrap.Log( LogCat.Game, "Player already owns all login bonus avatars - none awarded" );
        }
    }

    private static void CheckFireworks()
    {
        // Awarded is static and never cleared here, so fireworks play on every later call in the
        // same session.
        if ( Awarded ) {
            UnityEngine.GameObject plrSpawn = UnityEngine.GameObject.FindWithTag( "PlayerSpawn" );
            if ( plrSpawn != null ) {
                UnityEngine.GameObject fireworks = (UnityEngine.GameObject)UnityEngine.Object.Instantiate( Vfx.PfbFireworks, plrSpawn.transform.position + new UnityEngine.Vector3( 0, 0.8f, 0 ), UnityEngine.Quaternion.identity );
                fireworks.GetComponent<AudioNode>().Play();
            }
        }
    }
}
