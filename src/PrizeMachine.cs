/*
 * Runs the prize-machine reveal. Prize events show the backgrounds and close the chest, or hide
 * the backgrounds and destroy the last reward model. Play starts a coroutine that spins the
 * smasher and gears, opens the chest, spawns the reward and then calls the caller's callback.
 * AssignReward charges 500 coins and either unlocks an avatar or falls back to a shield shower.
 * SpawnReward instantiates the matching model at TfmSpawn and adds scale and rotate components.
 */
using UnityEngine;
using System.Collections;
using Crystal;

public class PrizeMachine : MonoBehaviour
{
    [SerializeField]
    private PropRotateCurve PrizeSmasher;
    [SerializeField]
    private PropRotateCurve[] Gears;
    [SerializeField]
    private float WaitSmash = 0.75f;
    [SerializeField]
    private Animator AnmChest;
    [SerializeField]
    private float WaitChest = 0.3f;

    /// <summary>
    /// Cached in Awake so the chest animator is driven by hash rather than by string.
    /// </summary>
    private int HashOpen;

    [SerializeField]
    private GameObject[] Bgs;

    [SerializeField]
    private Transform TfmSpawn;
    [SerializeField]
    private TweenCurve SpawnCurve;
    [SerializeField]
    private float WaitSpawn = 1f;
    [SerializeField]
    private ParticleSystem[] Confetti;
    private GameObject RewardModel;

    [SerializeField]
    private PrizeCamera Cam;
    [SerializeField]
    private AudioNode AudSmasher;

    void Awake()
    {
        HashOpen = Animator.StringToHash( "Open" );
        // Backgrounds stay hidden until the first open prize event.
        SetBg( false );
    }

    void OnEnable()
    {
        EventManager.OnPrize += OnPrize;
    }

    void OnDisable()
    {
        EventManager.OnPrize -= OnPrize;
    }

    void Activate()
    {
        SetBg( true );
        // The chest is reset to closed so the next Animate can open it again by setting the bool
        // to true.
        AnmChest.SetBool( HashOpen, false );
    }

    void Deactivate()
    {
        SetBg( false );
        Destroy( RewardModel );
    }

    void OnPrize( PrizeEventArgs e )
    {
        if ( e.Open )
            Activate();
        else
            Deactivate();
    }

    void SetBg( bool on )
    {
        foreach ( GameObject bg in Bgs )
            bg.SetActive( on );
    }



    public void Play( System.Action onComplete )
    {
        StartCoroutine( Animate( onComplete ) );
    }

    /// <summary>
    /// With the default waits, onComplete runs 0.75 + 0.3 + 1 = 2.05 seconds after Play.
    /// </summary>
    IEnumerator Animate( System.Action onComplete )
    {
        PrizeSmasher.Play( 1 );
        foreach ( PropRotateCurve gear in Gears )
            gear.Play( 1 );
        AudSmasher.Play();
        yield return new WaitForSeconds( WaitSmash );
        AnmChest.SetBool( HashOpen, true );
        yield return new WaitForSeconds( WaitChest );
        SpawnReward();
        yield return new WaitForSeconds( WaitSpawn );
        onComplete();
    }

    void SpawnReward()
    {
        Cam.ZoomIn();
        foreach ( ParticleSystem particle in Confetti )
        {
            // Stopping first makes confetti restart from the beginning even if it is still playing
            // from an earlier prize.
            particle.Stop();
            particle.Play();
        }

        // assign a reward
        GameObject reward = AssignReward();
        RewardModel = (GameObject)Instantiate( reward, TfmSpawn.position, TfmSpawn.rotation );

        Animator anim = RewardModel.GetComponent<Animator>();
        // The branch is chosen by whether the prefab has an Animator: the shield model has none,
        // avatar models do.
        if ( anim == null ) // shield
        {
            // stagger shield so confetti doesn't cover it
            RewardModel.transform.position += new Vector3( 0, 0.8f, 0 );
            RewardModel.GetComponentInChildren<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;

            SocialManager.ReportAchievement( "ACHIEVEMENT_ID_SHIELD", 100d, false );
        }
        else // unlocked avatar
        {
            // AssignReward has just called SetIdx with the new avatar, so the active definition is
            // the unlocked one.
            anim.runtimeAnimatorController = Util.LoadResourceRAC( ResourceNames.Get( Avatars.GetActiveDefinition().PrizeController ) );
            RewardModel.GetComponentInChildren<SkinnedMeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        // match rotation of prize spawner
        RewardModel.transform.rotation = TfmSpawn.rotation;
        // Starts invisible. PropScale then grows it using SpawnCurve, with 0.5 and a scale of 1.5
        // on each axis passed to Set.
        RewardModel.transform.localScale = Vector3.zero;

        // prepare transformations
        PropScale propScale = RewardModel.AddComponent<PropScale>();
        propScale.Set( SpawnCurve, 0.5f, false, Vector3.one * 1.5f );
        propScale.Play(1);

        PropRotate propRotate = RewardModel.AddComponent<PropRotate>();
        propRotate.Set( new Vector3( 0f, 45f, 0f ) );
    }

    GameObject AssignReward()
    {
        GameObject rsc;
        int idx = 0;

        // This literal 500 matches WinPrize.CoinsReq, the threshold that enables the button.
        Coins.Subtract( 500 );

        // make sure default avatar has been unlocked
        if ( !Avatars.IsUnlockOwned( 1 ) )
            idx = 1;
        else
            idx = UnityEngine.Random.Range( 0, Avatars.GetTotal() );

        AvatarDef def = Avatars.GetDefinition( idx );
        // Falls back to shields when the rolled avatar is already owned, purchase-locked, or
        // gift-locked. The exception is index 1, which is given even if it is gift-locked.
        // Random.Range(2, 5) gives 2 to 4 shields.
        if ( Avatars.IsUnlockOwned( idx ) || def.Lock == AvatarLock.Purchase || ( def.Lock == AvatarLock.Gift && idx != 1 ) )
        {
            EventManager.FireShieldShower( new ShieldShowerEventArgs( UnityEngine.Random.Range( 2, 5 ), 0, true ) );
            rsc = Util.LoadResourceGO( ResourceNames.Get( PickupRsc.Shield ) + ThemeRsc.Default.ToString() );
        }
        else
        {
            Avatars.SetUnlocks( new int[] { idx } );
            Avatars.SetIdx( idx ); // auto-select the new avatar

            rsc = Avatars.GetRscModel( idx );

            Avatars.FireNewSelection();

            LogWrap.LogFormat( LogCat.Game, "Unlocked avatar {0} with index {1}", def.Name, idx );
        }

        // The reward ID is the WinPrize type name in lower case, "winprize".
        EventManager.FireReward( new RewardEventArgs( typeof(WinPrize).Name.ToLower() ) );

        return rsc;
    }
}
