/*
 * Tests drive the runner scene "paoku" through the Game helpers. Each one starts from cleared
 * prefs and reset statics, calls the shop's button handlers, and simulates pickups by having
 * Program.Touch put the "Runner" object against objects of a given tag. Time moves forward through
 * Engine.Frame and Engine.Run. Assertions then read back ProtectedPrefs, static flags, active
 * states, UI texts and the texture names on the models. Stored values are read right after a
 * handler call, but an Engine.Frame comes before any check of buttons or texts that follow the
 * browsed slot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The runner game's shop, pickups, power-ups and achievements.</summary>
public class RunnerTests
{
    static ShopMenu Shop() => Game.Find<ShopMenu>();

    /// <summary>
    /// Reads the main texture name of the named object's Renderer, which the tests expect to be
    /// "skinN" for skin N. It defaults to the runner's own mesh.
    /// </summary>
    static string Skin(string model = "RunnerMesh") => Game.Get<Renderer>(model).material.mainTexture.name;

    /// <summary>
    /// The runner is always the object doing the touching, and n repeats the same pickup.
    /// </summary>
    static void Touch(string tag, int n = 1) => Program.Touch("Runner", tag, n);

    static Transform Panels() => Game.Obj("PowerList").transform;

    /// <summary>
    /// Opens the shop with isMenuOn, steps right the given number of slots, then runs one frame so
    /// the display follows. Browse(0) lands on skin1, so Browse(k) shows skin k+1.
    /// </summary>
    static ShopMenu Browse(int slots)
    {
        ShopMenu shop = Shop();
        shop.isMenuOn();
        for (int i = 0; i < slots; i++)
        {
            shop.rRow();
        }
        Engine.Frame();
        return shop;
    }

    [Fact]
    public void FirstLaunchSeedsOwnershipAndTheStoredSkinDressesTheModels()
    {
        Game.Start("paoku");
        Assert.Equal(1, ProtectedPrefs.GetInt("Character1"));
        Assert.True(ProtectedPrefs.HasKey("Character15"));
        Assert.Equal(0, ProtectedPrefs.GetInt("Character15"));
        Assert.Equal(1, ProtectedPrefs.GetInt("Player"));
        Assert.Equal("skin1", Skin());
        Assert.False(Game.Active("Sword") || Game.Active("Kruk"));

        // With Player already stored before the load, the load is expected not to create
        // Character2. The stored 8 must then dress all three models, and the stored Swords count
        // goes with Kruk, MenuKruk and Sword being active.
        Game.Reset();
        ProtectedPrefs.SetInt("Player", 8);
        ProtectedPrefs.SetInt("Swords", 100);
        Game.Load("paoku");
        Assert.False(ProtectedPrefs.HasKey("Character2"));
        Assert.Equal("skin8", Skin());
        Assert.Equal("skin8", Skin("MenuModel"));
        Assert.Equal("skin8", Skin("Cap"));
        Assert.True(Game.Active("Kruk") && Game.Active("MenuKruk") && Game.Active("Sword"));
    }

    [Fact]
    public void BrowsingShowsTheSelectButtonOrThePrice()
    {
        // Slot 1 is owned and selected on a fresh start, so only the select button shows. Stepping
        // to slot 2, which is not owned, swaps it for the buy button and the spaced price text.
        Game.Start("paoku");
        ShopMenu shop = Browse(0);
        Assert.True(Game.Active("SelectButton") && !Game.Active("BuyButton"));
        Assert.Equal("已选择", Game.Text("SelectText"));
        shop.rRow();
        Engine.Frame();
        Assert.Equal("skin2", Skin());
        Assert.True(Game.Active("BuyButton") && !Game.Active("SelectButton"));
        Assert.Equal("1 000", Game.Text("Price"));
    }

    [Fact]
    public void BrowsingStaysInRangeAtBothEnds()
    {
        // Stepping left from the first slot keeps skin1, and twenty steps right stop at the last
        // skin, 15. One step left from there gives 14, so neither end wraps.
        Game.Start("paoku");
        ShopMenu shop = Browse(0);
        shop.lRow();
        Engine.Frame();
        Assert.Equal("skin1", Skin());
        Browse(20);
        Assert.Equal("skin15", Skin());
        Assert.Equal("8 000", Game.Text("Price"));
        Assert.True(Game.Active("Hair"));
        shop.lRow();
        Engine.Frame();
        Assert.Equal("skin14", Skin());
    }

    [Fact]
    public void BuyingSpendsTheCoinsPickedUp()
    {
        // Seven gold packs at 150 each (see the pickup test below) give 1050 coins. Buying slot 2
        // at 1 000 leaves the 50 checked here.
        Game.Start("paoku");
        ShopMenu shop = Browse(1);
        Touch("GoldPack", 7);
        shop.BuyButton();
        Assert.Equal(1, ProtectedPrefs.GetInt("Character2"));
        Assert.Equal(50, GameControll.coin);
        Engine.Frame();
        Assert.True(Game.Active("SelectButton"));
        Assert.Equal("选 择", Game.Text("SelectText"));
    }

    [Fact]
    public void BuyingWithTooFewCoinsChangesNothing()
    {
        Game.Start("paoku");
        // 999 is one coin short of slot 2's 1 000 price.
        ProtectedPrefs.SetInt("Coins_paoku", 999);
        Browse(1).BuyButton();
        Assert.Equal(0, ProtectedPrefs.GetInt("Character2"));
        Assert.Equal(999, GameControll.coin);
    }

    [Fact]
    public void SelectingAnOwnedSkinDressesTheModelsWhenTheShopCloses()
    {
        // Selecting stores the slot at once, but the models change only when isMenuOff runs.
        // Setting Player to 13 directly and closing again shows that isMenuOff reads the stored
        // value.
        Game.Start("paoku");
        ProtectedPrefs.SetInt("Character4", 1);
        ShopMenu shop = Browse(3);
        Assert.Equal("选 择", Game.Text("SelectText"));
        shop.SelectButton();
        Assert.Equal(4, ProtectedPrefs.GetInt("Player"));
        shop.isMenuOff();
        Assert.Equal("skin4", Skin("MenuModel"));
        Assert.Equal("skin4", Skin());

        ProtectedPrefs.SetInt("Player", 13);
        shop.isMenuOff();
        Assert.True(Game.Active("Hair") && !Game.Active("Spectate"));
    }

    [Fact]
    public void SelectStoresTheSlotPlusOne()
    {
        // The stored 5 is overwritten with 1 because nothing was browsed yet. Fourteen steps right
        // then store 15, which is the browsed slot index plus one.
        Game.Start("paoku");
        ProtectedPrefs.SetInt("Player", 5);
        ShopMenu shop = Shop();
        shop.SelectButton();
        Assert.Equal(1, ProtectedPrefs.GetInt("Player"));
        Browse(14).SelectButton();
        Assert.Equal(15, ProtectedPrefs.GetInt("Player"));
    }

    [Fact]
    public void EscapePutsTheStoredSkinBack()
    {
        // Holding Escape for one frame drops the unselected skin3 and shows the stored Player 1
        // skin with its selected state again.
        Game.Start("paoku");
        Browse(2);
        Assert.Equal("skin3", Skin());
        Engine.Hold(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("skin1", Skin());
        Assert.Equal("已选择", Game.Text("SelectText"));
        Assert.False(Game.Active("BuyButton"));
    }

    [Fact]
    public void RewardVideoRequestsReachTheAdHostAndTheButtonsFollowTheSwitch()
    {
        // Each ad request is expected to appear in Engine.Output as an "activity:
        // show_Reward_Video(n)" line, with the code each caller passes. Clearing VideoAppear hides
        // the video buttons on the next frame, but P1 and P2 only go after the scene is loaded
        // again.
        Game.Start("paoku");
        Shop().RewardVideo();
        Game.Find<itemAbsorb>().FreePlane();
        Game.Find<itemAbsorb>().FreeAirPlane();
        Assert.True(Game.Said("activity: show_Reward_Video(10)") && Game.Said("activity: show_Reward_Video(7)") && Game.Said("activity: show_Reward_Video(8)"));
        Assert.True(Game.Active("VideoButton") && Game.Active("P1") && Game.Active("P2"));

        GlobalValue.VideoAppear = 0;
        Engine.Frame();
        Assert.False(Game.Active("VideoButton") || Game.Active("VideoButton1"));
        Game.Load("paoku");
        Assert.False(Game.Active("P1") || Game.Active("P2"));
    }

    [Fact]
    public void CoinsPayOneAndAGoldPackPaysOneHundredFiftyWithItsPopup()
    {
        // Two coins at 1 each plus one gold pack at 150 give 152.
        Game.Start("paoku");
        Touch("Coin", 2);
        Touch("GoldPack");
        Assert.Equal(152, ProtectedPrefs.GetInt("Coins_paoku"));
        Assert.True(Game.Said("sound: Coin") && Game.Active("Achievement"));
        Assert.Equal("bagGold", Game.Get<Image>("AchievementImage").sprite.name);
    }

    [Fact]
    public void DoubleCoinDoublesThePayAndARepeatStarExtendsIt()
    {
        // With the star, the coin pays 2 and the gold pack 300, making 302. A second star at 5 s
        // keeps doubling on at 17 s, it is off by 21 s, and the next coin pays only 1, giving 303.
        Game.Start("paoku");
        Touch("Star");
        Touch("Coin");
        Touch("GoldPack");
        Assert.Equal(302, GameControll.coin);
        Engine.Run(5);
        Touch("Star");
        Engine.Run(12);
        Assert.True(itemAbsorb.doubleCoin);
        Engine.Run(4);
        Assert.False(itemAbsorb.doubleCoin);
        Touch("Coin");
        Assert.Equal(303, GameControll.coin);
    }

    [Fact]
    public void PowerUpsShowADrainingPanelUntilTheyEnd()
    {
        // Five pickups give four panels, since the plane adds none and hides P1. After 5 s the
        // first panel's fill is about half, and by 11 s every panel is gone while iPlane stays on.
        Game.Start("paoku");
        Touch("Magnet");
        Touch("Fly");
        Touch("Bots");
        Touch("Star");
        Touch("Plane");
        Assert.True(Controller.iPlane && !Game.Active("P1"));
        Assert.Equal(4, Panels().childCount);
        Engine.Run(5);
        Assert.InRange(Panels().GetChild(0).Find("Icon").GetComponent<Image>().fillAmount, 0.4f, 0.6f);
        Assert.Equal("magnetIco", Panels().GetChild(0).Find("Icon2").GetComponent<Image>().sprite.name);
        Engine.Run(6);
        Assert.Equal(0, Panels().childCount);
        Assert.True(Controller.iPlane);
    }

    [Fact]
    public void ARepeatPickupExtendsAnEffectWhoseEndResetsItsCounter()
    {
        // The second magnet at 4 s reuses the one panel. The effect still runs at 18 s and has
        // ended by 20.5 s, with cM back at 0.
        Game.Start("paoku");
        Touch("Magnet");
        Engine.Run(4);
        Touch("Magnet");
        Assert.Equal(1, Panels().childCount);
        Engine.Run(14);
        Assert.True(Controller.iMagnet);
        Engine.Run(2.5f);
        Assert.False(Controller.iMagnet);
        Assert.Equal(0, Controller.cM);
        Assert.Equal(0, Panels().childCount);
    }

    [Fact]
    public void CollectiblesShowTheirEffectAndTheirTallyTargetShowsTheAchievement()
    {
        Game.Start("paoku");
        // The 99th sword shows the item effect and sound but no achievement, and the 100th shows
        // it. The popup is gone within 5.1 s.
        ProtectedPrefs.SetInt("Swords", 98);
        Touch("Sword");
        Assert.Equal(99, ProtectedPrefs.GetInt("Swords"));
        Assert.Equal("swordEffectIco", Game.Obj("Runner").transform.Find("ItemEffect").GetComponent<Renderer>().material.mainTexture.name);
        Assert.True(Game.Said("sound: Item") && !Game.Active("Achievement"));
        Touch("Sword");
        Assert.True(Game.Active("Achievement"));
        Assert.Equal("swordEffectIco", Game.Get<Image>("AchievementImage").sprite.name);
        Engine.Run(5.1f);
        Assert.False(Game.Active("Achievement"));
    }

    [Fact]
    public void ATallyShowsItsAchievementOnlyOnReachingTheTarget()
    {
        // Across all 36 pickups, Output must hold exactly one "sound: Push" line.
        Game.Start("paoku");
        Touch("Pig", 36);
        Assert.Equal(36, ProtectedPrefs.GetInt("Pigs"));
        Assert.Single(Engine.Output, "sound: Push");
    }

    [Fact]
    public void ANewRunClearsDoubleCoin()
    {
        // Reloading 2 s into a double-coin effect must clear both the flag and its timer.
        Game.Start("paoku");
        Touch("Star");
        Engine.Run(2);
        Game.Load("paoku");
        Assert.False(itemAbsorb.doubleCoin);
        Assert.Equal(0, itemAbsorb.cointimer);
    }
}
