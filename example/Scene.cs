// Host side: builds the game's scene as the Unity editor holds it (objects, tags, prefabs, inspector
// fields, persistent listeners and blank placeholder art), for the example and the tests alike.
using System;
using Crystal;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>
/// Builds the scene once for each Build call and exposes the objects that callers look up
/// afterwards, such as Program reading Canvas for the open menus.
/// </summary>
public static class Scene
{
    public static GameObject Managers { get; private set; }
    public static MainCanvas Canvas { get; private set; }
    public static PrizeMachine Prize { get; private set; }
    public static GameObject Player { get; private set; }
    public static GameObject Spawn { get; private set; }

    /// <summary>
    /// Every object is created between Host.BeginScene and Host.EndScene. Placeholders runs last,
    /// after the menus, and registers models under the same ResourceNames keys that
    /// Avatars.GetRscModel loads.
    /// </summary>
    public static void Build()
    {
        Host.BeginScene();

        // Tags matter here: AvatarPanel finds the Shop component through FindWithTag("Shop") and
        // parents avatar models under the object tagged "Player".
        new GameObject("DebugInput") { tag = "DebugInput" }.AddComponent<DebugInput>();
        new GameObject("EventSystem").AddComponent<EventSystem>();

        Managers = new GameObject("Managers") { tag = "Shop" };
        Managers.AddComponent<Startup>();
        Managers.AddComponent<Shop>();
        Managers.AddComponent<AdManager>();
        Managers.AddComponent<EveryplayManager>();
        // FeedbackManager's Enable field is set to true here, which DebugInput's notes tie to
        // switching debug input off while feedback is open.
        Host.Set(Managers.AddComponent<FeedbackManager>(), "Enable", true);
        Managers.AddComponent<Permit>();
        Managers.AddComponent<PlatformManager>();
        Host.Set(Managers.AddComponent<Promo>(), "PromoDefs", PromoDefs());
        Vfx vfx = Managers.AddComponent<Vfx>();
        // Each effect is a prefab that carries an AudioSource and an AudioNode, so AudioNode.Play
        // finds the clip on its own object.
        Host.Set(vfx, "Teleport", Effect("Teleport"));
        Host.Set(vfx, "Fireworks", Effect("Fireworks"));

        Spawn = new GameObject("PlayerSpawn") { tag = "PlayerSpawn" };
        // The spawn point sits 2 units along z from the origin.
        Spawn.transform.position = new Vector3(0f, 0f, 2f);
        Player = new GameObject("Player") { tag = "Player" };
        GameObject ragdoll = Child(Player, "Ragdoll");
        // The ragdoll is a child of Player, and its transform goes into PlayerRagdoll's TfmRagdoll
        // field.
        Host.Set(Player.AddComponent<PlayerRagdoll>(), "TfmRagdoll", ragdoll.transform);
        Player.AddComponent<Revive>();
        Host.Set(new GameObject("Intro").AddComponent<PlayerIntro>(), "Length", 3f);
        new GameObject("Gradient").AddComponent<TweenCollection>().gameObject.AddComponent<MainGradient>();
        Prize = PrizeMachine();

        GameObject canvas = new GameObject("Canvas");
        // The reference resolution is a portrait 1080 by 1920.
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080f, 1920f);
        Canvas = canvas.AddComponent<MainCanvas>();
        Menus(Canvas);

        Placeholders();
        Host.EndScene();
    }

    /// <summary>
    /// With worldPositionStays false, the new child keeps its identity local transform, so it sits
    /// at the parent's origin.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// The sprite is blank, and only its name tells placeholder art apart.
    /// </summary>
    private static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// Makes a prefab named after the component type, adds that component and stores it in the
    /// canvas field; Menu&lt;QuitMenu&gt;(canvas, "PfbQuitMenu") builds prefab "QuitMenu". The menu
    /// is returned so callers can wire more fields.
    /// </summary>
    private static T Menu<T>(MainCanvas canvas, string field) where T : Component
    {
        T menu = Host.Prefab(typeof(T).Name).AddComponent<T>();
        Host.Set(canvas, field, menu);
        return menu;
    }

    /// <summary> A tween whose outro ends in the given call, as the prefabs wire it. </summary>
    private static TweenCollection Tween(GameObject go, float inTime, float outTime, UnityAction onOutEnd)
    {
        TweenCollection twn = go.AddComponent<TweenCollection>();
        twn.InTime = inTime;
        twn.OutTime = outTime;
        // A null call adds no listener, as with the VS timer's tween.
        if (onOutEnd != null)
        {
            // A persistent listener stands in for wiring done in the inspector.
            UnityEventTools.AddPersistentListener(twn.OnOutEnd, onOutEnd);
        }
        return twn;
    }

    private static void Back(BackMenu menu, UnityAction deactivate)
    {
        // BackMenu.Awake pushes OnBack onto MainCanvas's back stack, so this wiring lets the Back
        // key close the menu.
        UnityEventTools.AddPersistentListener(menu.OnBack, deactivate);
    }

    private static Button Click(Button button, UnityAction call)
    {
        UnityEventTools.AddPersistentListener(button.onClick, call);
        // The button is returned so the call can be nested inside Host.Set.
        return button;
    }

    private static Text Label(GameObject parent, string name)
    {
        return Add<Text>(parent, name);
    }

    private static LocText LocLabel(GameObject parent, string name)
    {
        // The Text has to exist before the LocText, because LocText.Refresh reads
        // GetComponent<Text>.
        LocText loc = Label(parent, name).gameObject.AddComponent<LocText>();
        return loc;
    }

    private static AudioSource Audio(GameObject parent, string name, string clip)
    {
        AudioSource src = Add<AudioSource>(parent, name);
        src.clip = new AudioClip { name = clip };
        return src;
    }

    /// <summary>
    /// The AudioSource and AudioNode share one object because AudioNode.Play calls
    /// GetComponent&lt;AudioSource&gt;.
    /// </summary>
    private static GameObject Effect(string name)
    {
        GameObject fx = Host.Prefab(name);
        fx.AddComponent<AudioSource>().clip = new AudioClip { name = name };
        fx.AddComponent<AudioNode>();
        return fx;
    }

    private static PromoDef[] PromoDefs()
    {
        // One definition per PromoItem value, in enum order; for an item X the key and icon are
        // both "PromoX", and each of the four store links ends in X.
        PromoItem[] items = (PromoItem[])Enum.GetValues(typeof(PromoItem));
        PromoDef[] defs = new PromoDef[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            defs[i] = ScriptableObject.CreateInstance<PromoDef>();
            defs[i].Id = items[i];
            defs[i].LocKey = "Promo" + items[i];
            defs[i].Icon = Art("Promo" + items[i]);
            defs[i].LinkAos = "https://play.example/" + items[i];
            defs[i].LinkAmos = "https://amazon.example/" + items[i];
            defs[i].LinkAxos = "https://xiaomi.example/" + items[i];
            defs[i].LinkIos = "https://ios.example/" + items[i];
        }
        return defs;
    }

    private static PrizeMachine PrizeMachine()
    {
        GameObject go = new GameObject("PrizeMachine");
        PrizeMachine machine = go.AddComponent<PrizeMachine>();
        Host.Set(machine, "PrizeSmasher", Add<PropRotateCurve>(go, "Smasher"));
        Host.Set(machine, "Gears", new[] { Add<PropRotateCurve>(go, "Gear1"), Add<PropRotateCurve>(go, "Gear2") });
        Host.Set(machine, "AnmChest", Add<Animator>(go, "Chest"));
        Host.Set(machine, "Bgs", new[] { Child(go, "Bg1"), Child(go, "Bg2") });
        Host.Set(machine, "TfmSpawn", Child(go, "Spawn").transform);
        Host.Set(machine, "SpawnCurve", ScriptableObject.CreateInstance<TweenCurve>());
        Host.Set(machine, "Confetti", new[] { Add<ParticleSystem>(go, "Confetti") });
        Host.Set(machine, "Cam", Add<PrizeCamera>(go, "Camera"));
        // The AudioNode goes on the AudioSource's own object so its Play finds the Smash clip.
        AudioNode smasher = Audio(go, "AudSmasher", "Smash").gameObject.AddComponent<AudioNode>();
        Host.Set(machine, "AudSmasher", smasher);
        return machine;
    }

    /// <summary> Blank models and animation controllers under the Resources paths that the code loads. </summary>
    private static void Placeholders()
    {
        // One model per avatar index up to Avatars.GetTotal(). Each index is cast to AvatarRsc,
        // the prefab takes that name and is registered under ResourceNames.Get for the same value.
        for (int i = 0; i < Avatars.GetTotal(); i++)
        {
            GameObject model = Host.Prefab(((AvatarRsc)i).ToString());
            model.AddComponent<Animator>();
            Add<SkinnedMeshRenderer>(model, "Mesh");
            Host.Register(ResourceNames.Get((AvatarRsc)i), model);
        }
        GameObject shield = Host.Prefab("Shield");
        Add<MeshRenderer>(shield, "Mesh");
        // The shield key is the resource name with the ThemeRsc.Default name appended to it.
        Host.Register(ResourceNames.Get(PickupRsc.Shield) + ThemeRsc.Default, shield);
        foreach (ControllerRsc rac in Enum.GetValues(typeof(ControllerRsc)))
        {
            // One blank controller per ControllerRsc value, which covers every PrizeController an
            // AvatarDef can name.
            Host.Register(ResourceNames.Get(rac), new RuntimeAnimatorController { name = rac.ToString() });
        }
    }

    private static void Menus(MainCanvas canvas)
    {
        // These menus need only the prefab and its canvas field.
        Menu<Debug3dTouchMenu>(canvas, "Pfb3dTouchMenu");
        Menu<AvatarInfoMenu>(canvas, "PfbAvatarInfoMenu");
        Menu<CloudSave>(canvas, "PfbCloudSave");
        Menu<CompeteMenu>(canvas, "PfbCompete");
        Menu<CreditsMenu>(canvas, "PfbCreditsMenu");
        Menu<FeedbackMenu>(canvas, "PfbFeedbackMenu");
        Menu<GameMenu>(canvas, "PfbGameMenu");
        Menu<GameOverMenu>(canvas, "PfbGameOverMenu");
        Menu<IntroMenu>(canvas, "PfbIntroMenu");
        Menu<KnockoutMenu>(canvas, "PfbKnockoutMenu");
        Menu<LanguageMenu>(canvas, "PfbLanguageMenu");
        Menu<ModeMenu>(canvas, "PfbModeMenu");
        Menu<OptionsMenu>(canvas, "PfbOptionsMenu");
        Menu<PauseMenu>(canvas, "PfbPauseMenu");
        Menu<QuitMenu>(canvas, "PfbQuitMenu");
        Menu<RecordMenu>(canvas, "PfbRecordMenu");
        Menu<ReviveMenu>(canvas, "PfbReviveMenu");
        Menu<ShareMenu>(canvas, "PfbShareMenu");

        AnteMenu ante = Menu<AnteMenu>(canvas, "PfbAnteMenu");
        Back(ante, ante.Deactivate);
        Host.Set(ante, "TwnCol", Tween(ante.gameObject, 0.3f, 0.3f, ante.Deactivate));
        // Each of the three buttons calls ante.BtnAnte with its own index, so BtnAnte1 calls
        // BtnAnte(1); the fields BtnAnte0 to BtnAnte2 and TxtAnte0 to TxtAnte2 are filled the same
        // way.
        for (int i = 0; i < 3; i++)
        {
            Button btn = Add<Button>(ante.gameObject, "BtnAnte" + i);
            UnityEventTools.AddIntPersistentListener(btn.onClick, ante.BtnAnte, i);
            Host.Set(ante, "BtnAnte" + i, btn);
            Host.Set(ante, "TxtAnte" + i, Label(btn.gameObject, "Text"));
        }

        ChallengeMenu challenge = Menu<ChallengeMenu>(canvas, "PfbChallengeMenu");
        Host.Set(challenge, "LocLevel", LocLabel(challenge.gameObject, "Level"));

        Host.Set(Menu<CurrencyShower>(canvas, "PfbCoinShower"), "Curr", Currency.Coins);
        // The two currency showers differ only in their Curr field.
        Host.Set(Menu<CurrencyShower>(canvas, "PfbShieldShower"), "Curr", Currency.Shield);

        FanoutMenu fanout = Menu<FanoutMenu>(canvas, "PfbFanoutMenu");
        // TwnFanout is a public field and is set directly instead of through Host.Set.
        fanout.TwnFanout = Tween(fanout.gameObject, 0.5f, 0.5f, fanout.Deactivate);

        PlayLoad loading = Menu<PlayLoad>(canvas, "PfbLoading");
        // The intro time is 0, and the 0.5 outro ends by destroying the loading menu.
        Host.Set(loading, "TwnLoad", Tween(loading.gameObject, 0f, 0.5f, loading.Deactivate));

        MainMenu(Menu<MainMenu>(canvas, "PfbMainMenu"));
        Menu<MatchingMenu>(canvas, "PfbMatchingMenu");

        ModalMsgMenu modal = Menu<ModalMsgMenu>(canvas, "PfbModalMsgMenu");
        Host.Set(modal, "LocTitle", LocLabel(modal.gameObject, "Title"));
        Host.Set(modal, "LocBody", LocLabel(modal.gameObject, "Body"));
        // GetChild(0) and GetChild(1) are the Title and Body labels made just above, in that
        // order. Swapping those two calls would swap TxtTitle and TxtBody.
        Host.Set(modal, "TxtTitle", modal.transform.GetChild(0).GetComponent<Text>());
        Host.Set(modal, "TxtBody", modal.transform.GetChild(1).GetComponent<Text>());
        // The Close button is added after the labels, so it does not shift their child indices.
        Click(Add<Button>(modal.gameObject, "Close"), modal.Deactivate);

        PrizeMenu prize = Menu<PrizeMenu>(canvas, "PfbPrizeMenu");
        Host.Set(prize, "BtnClose", Click(Add<Button>(prize.gameObject, "Close"), prize.Deactivate));

        PromoMenu promo = Menu<PromoMenu>(canvas, "PfbPromoMenu");
        Host.Set(promo, "LocPromo", LocLabel(promo.gameObject, "Msg"));
        Host.Set(promo, "ImgPromo", Add<Image>(promo.gameObject, "Icon"));
        Click(Add<Button>(promo.gameObject, "Claim"), promo.ClkClaim);

        QuestMenu quest = Menu<QuestMenu>(canvas, "PfbQuestMenu");
        // Quest goes through the same wiring as WinPrize.
        Incentive(Add<Quest>(quest.gameObject, "Quest"));

        ShopMenu shop = Menu<ShopMenu>(canvas, "PfbShopMenu");
        Back(shop, shop.Deactivate);
        Host.Set(shop, "ScbShopItems", Add<Scrollbar>(shop.gameObject, "Scrollbar"));
        Host.Set(shop, "PnlShopItems", Child(shop.gameObject, "Items").transform);
        Host.Set(shop, "PfbShopItemMenu", ShopItem());
        // The shop keeps the item and overwrite menus as prefabs rather than children of the
        // canvas.
        Host.Set(shop, "PfbShopOwMenu", Host.Prefab("ShopOwMenu").AddComponent<ShopOwMenu>());

        StatsMenu stats = Menu<StatsMenu>(canvas, "PfbStatsMenu");
        Back(stats, stats.Deactivate);
        Host.Set(stats, "TxtStats", Label(stats.gameObject, "Stats"));

        VsResultMenu result = Menu<VsResultMenu>(canvas, "PfbVsResultMenu");
        Host.Set(result, "LocResult", LocLabel(result.gameObject, "Result"));
        Host.Set(result, "AudResult", Add<AudioSource>(result.gameObject, "Audio"));
        Host.Set(result, "ClpWin", new AudioClip { name = "Win" });
        Host.Set(result, "ClpLose", new AudioClip { name = "Lose" });
        Click(Add<Button>(result.gameObject, "Continue"), result.DisplayReward);

        VsTimerMenu timer = Menu<VsTimerMenu>(canvas, "PfbVsTimerMenu");
        Host.Set(timer, "TxtTimer", Label(timer.gameObject, "Timer"));
        // With zero in and out times and no listener, this tween ends in no call.
        Host.Set(timer, "TwnTimer", Tween(timer.gameObject, 0f, 0f, null));
        Host.Set(timer, "AudTimeout", Audio(timer.gameObject, "Audio", "Timeout"));

        WaitMenu wait = Menu<WaitMenu>(canvas, "PfbWaitMenu");
        // The tag lets the wait menu be found by its tag.
        wait.gameObject.tag = "WaitMenu";
        Host.Set(wait, "LocMsg", LocLabel(wait.gameObject, "Msg"));
    }

    private static void Incentive(Incentive incentive)
    {
        // The button sits on the incentive's own object, so clicking it calls ClkIncentive.
        Host.Set(incentive, "BtnIncentive", Click(incentive.gameObject.AddComponent<Button>(), incentive.ClkIncentive));
        Host.Set(incentive, "LocIncentive", LocLabel(incentive.gameObject, "Text"));
        // The coin sprite goes onto an IncentiveImg placed on the Img child.
        Host.Set(Add<Image>(incentive.gameObject, "Img").gameObject.AddComponent<IncentiveImg>(), "SprCoin", Art("Coin"));
    }

    private static void MainMenu(MainMenu menu)
    {
        menu.gameObject.tag = "MainMenu";
        AvatarPanel avatars = Add<AvatarPanel>(menu.gameObject, "Avatars");
        PlayBuy play = Add<PlayBuy>(menu.gameObject, "PlayBuy");
        Click(play.gameObject.AddComponent<Button>(), play.ClkPlayBuy);
        // PlayBuy receives both the main menu and the avatar panel that it works with.
        Host.Set(play, "PnlMainMenu", menu);
        Host.Set(play, "PnlAvatars", avatars);
        Host.Set(play, "ImgPlay", Add<Image>(play.gameObject, "Img"));
        Host.Set(play, "SprPlay", Art("Play"));
        Host.Set(play, "SprPadlock", Art("Padlock"));
        Host.Set(play, "SprPurchase", Art("Purchase"));
        Host.Set(play, "SprDisabled", Art("Disabled"));
        Host.Set(play, "TxtBuy", Label(play.gameObject, "Price"));
        Incentive(Add<WinPrize>(menu.gameObject, "WinPrize"));
    }

    private static ShopItemMenu ShopItem()
    {
        // A separate prefab that the shop menu keeps in PfbShopItemMenu.
        ShopItemMenu item = Host.Prefab("ShopItemMenu").AddComponent<ShopItemMenu>();
        GameObject go = item.gameObject;
        Host.Set(item, "ImgItem", Add<Image>(go, "Thumb"));
        Host.Set(item, "TxtDiscount", Label(go, "Discount"));
        Button buy = Add<Button>(go, "Buy");
        Host.Set(item, "BtnBuy", Click(buy, item.Buy));
        Host.Set(item, "ImgBuy", Add<Image>(buy.gameObject, "Icon"));
        Host.Set(item, "TxtBuy", Label(buy.gameObject, "Price"));
        Text txtNew = Label(go, "New");
        // The New label starts out inactive.
        txtNew.gameObject.SetActive(false);
        Host.Set(item, "TxtNew", txtNew);
        Host.Set(item, "BtnInfo", Click(Add<Button>(go, "Info"), item.ClkInfo));
        foreach (string spr in new[] { "SprOwned", "SprLocked", "SprPurchase", "SprPackAnimal1", "SprPackAnimal2",
            "SprPackAnime1", "SprPackHalloween1", "SprPackHero1", "SprPackOriental1", "SprPackVillain1",
            "SprPackWinter1", "SprPackYummy1", "SprShield10", "SprShield100", "SprShield1000" })
        {
            // Substring(3) drops the "Spr" prefix, so field "SprShield10" gets a sprite named
            // "Shield10".
            Host.Set(item, spr, Art(spr.Substring(3)));
        }
        return item;
    }
}
