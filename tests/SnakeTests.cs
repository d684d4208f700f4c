/*
 * Tests drive the snake game's scenes GWBMainMenu, SampleScene (solo) and TEAM through plain
 * PlayerPrefs and GWBGlobal's handlers. Food is fed to named heads with Program.Touch, and
 * Engine.Run moves the round clock forward. Menu resets everything, then seeds Coin and
 * GWBCurrentChar before loading, so the first frame reads them. After a handler that asks for a
 * new scene, an Engine.Frame runs before the active scene name is read.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The snake game's menu and rounds.</summary>
public class SnakeTests
{
    static GWBGlobal Menu(int coins, int character)
    {
        Game.Reset();
        PlayerPrefs.SetInt("Coin", coins);
        PlayerPrefs.SetInt("GWBCurrentChar", character);
        Game.Load("GWBMainMenu");
        return Game.Find<GWBGlobal>();
    }

    static string Scene() => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Reads the sprite name of the menu snake's head, which is expected to be "eyeN" for character
    /// N.
    /// </summary>
    static string Head() => Game.Get<SpriteRenderer>("MenuHead").sprite.name;

    [Fact]
    public void MainMenuShowsTheSavedStateAndFollowsIt()
    {
        // Character 2 starts locked, so the lock label shows its price of 100 and the default name
        // is written to prefs. After one frame with new prefs, both the coin text and the lock
        // label follow them.
        Menu(40, 2);
        Assert.Equal("40", Game.Text("CoinText"));
        Assert.Equal("小可爱", Game.Text("NameText"));
        Assert.Equal("小可爱", PlayerPrefs.GetString("GWBName"));
        Assert.Equal("100", Game.Text("LockText"));
        Assert.True(Game.Active("LockText") && Game.Active("FirstStart") && Game.Active("Arrow") && Game.Active("GetAward"));
        Assert.Equal("eye2", Head());
        Assert.Equal("tail2", Game.Get<SpriteRenderer>("MenuTail1").sprite.name);

        PlayerPrefs.SetInt("Coin", 55);
        PlayerPrefs.SetInt("CurrentCharlock2", 1);
        Engine.Frame();
        Assert.Equal("55", Game.Text("CoinText"));
        Assert.False(Game.Active("LockText"));
    }

    [Fact]
    public void ChoosingACharacterRedrawsTheMenuSnake()
    {
        // The head and tail change in the same call, with no frame run in between.
        Menu(0, 1).RightButtonPlus();
        Assert.Equal(2, PlayerPrefs.GetInt("GWBCurrentChar"));
        Assert.Equal("eye2", Head());
        Assert.Equal("tail2", Game.Get<SpriteRenderer>("MenuTail3").sprite.name);
        Assert.True(Game.Active("LockText"));
    }

    [Fact]
    public void CharacterChoiceWrapsBothWays()
    {
        // Going left from 1 wraps to Scenes.Characters, and going right from there wraps back to
        // 1.
        GWBGlobal g = Menu(0, 1);
        g.LeftButtonMinus();
        Assert.Equal(Scenes.Characters, PlayerPrefs.GetInt("GWBCurrentChar"));
        Assert.Equal("eye" + Scenes.Characters, Head());
        g.RightButtonPlus();
        Assert.Equal(1, PlayerPrefs.GetInt("GWBCurrentChar"));
        Assert.Equal("eye1", Head());
    }

    [Fact]
    public void UnlockingChargesOneHundredCoins()
    {
        // 150 - 100 leaves 50, and the coin text and lock label change without a frame.
        Menu(150, 2).UnLockSkin();
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("50", Game.Text("CoinText"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCharlock2"));
        Assert.False(Game.Active("LockText"));
    }

    [Fact]
    public void LockRuleSparesCharacterOneFollowsTheFlagAndNeedsTheCoins()
    {
        // Character 1 counts as unlocked, so unlocking it spends nothing and writes nothing to
        // Output. Character 2 with 99 coins, one short of 100, stays locked and logs a toast and
        // an ad request.
        GWBGlobal g = Menu(99, 1);
        g.UnLockSkin();
        Assert.Equal(99, PlayerPrefs.GetInt("Coin"));
        Assert.Empty(Engine.Output);

        g.RightButtonPlus();
        g.UnLockSkin();
        Assert.Equal(99, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentCharlock2"));
        Assert.True(Game.Said("activity: showToast(金币不足)") && Game.Said("activity: show_Reward_Video(13)"));

        // Stepping onto a character unlocked by its flag hides the label in that same frame.
        PlayerPrefs.SetInt("CurrentCharlock3", 1);
        g.RightButtonPlus();
        Assert.False(Game.Active("LockText"));
        g.RightButtonPlus();
        Assert.True(Game.Active("LockText"));
        g.LeftButtonMinus();
        Assert.False(Game.Active("LockText"));
    }

    [Fact]
    public void ChangingTheNameStoresItAndAnEmptyNameStoresTheDefault()
    {
        // An empty name is stored as the default name rather than as an empty string.
        GWBGlobal g = Menu(0, 1);
        g.GetInput("Bob");
        Assert.Equal("Bob", PlayerPrefs.GetString("GWBName"));
        g.GetInput("");
        Assert.Equal("小可爱", PlayerPrefs.GetString("GWBName"));
    }

    [Fact]
    public void RoundsStartOnlyWithAnUnlockedCharacter()
    {
        // A locked character keeps the menu scene and logs a toast. Once its flag is set, the
        // team, menu and solo buttons each switch scenes after one frame.
        Menu(0, 2).startgame();
        Engine.Frame();
        Assert.Equal("GWBMainMenu", Scene());
        Assert.True(Game.Said("activity: showToast(该皮肤未解锁)") && Game.Said("activity: show_Reward_Video(13)"));

        PlayerPrefs.SetInt("CurrentCharlock2", 1);
        Game.Find<GWBGlobal>().startgameTeam();
        Engine.Frame();
        Assert.Equal("TEAM", Scene());
        Game.Find<GWBGlobal>().manimen();
        Engine.Frame();
        Assert.Equal("GWBMainMenu", Scene());
        Game.Find<GWBGlobal>().startgame();
        Engine.Frame();
        Assert.Equal("SampleScene", Scene());
    }

    [Fact]
    public void SoloRoundSpawnsFoodAndRanksTheHeadsThatEatIt()
    {
        // After the first frame there is the starting food plus one timed piece, all at height 0.
        // Spawns every 0.5-1 s give 3 to 6 more in 3 s. After 2 more seconds the ranks show Bot
        // 4's 5 above Bob's 3, and about 5 s into the round the timer reads 1:50.
        Game.Reset();
        PlayerPrefs.SetString("GWBName", "Bob");
        Game.Load("SampleScene");
        GameObject[] food = GameObject.FindGameObjectsWithTag("Food");
        // The starting food, and the first of the food that comes every 0.5-1 s.
        Assert.Equal(Game.Find<GWBGlobal>().StartingchildinSoloScene + 1, food.Length);
        Assert.All(food, f => Assert.Equal(0, f.transform.position.y));
        Assert.True(Game.Active("Hand") && !Game.Active("Joystick"));

        Engine.Run(3);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Food").Length - food.Length, 3, 6);
        Program.Touch("PlayerHead", "Food", 3);
        Program.Touch("Bot4Head", "Food", 5);
        Assert.Equal("当前分数 : 3", Game.Text("Score"));
        Assert.Equal(3, PlayerPrefs.GetInt("MyLastScore"));
        Engine.Run(2);
        Assert.Equal("1: Bot 4 (5)", Game.Text("Rank1Name"));
        Assert.Equal("2: Bob (3)", Game.Text("Rank2Name"));
        Assert.Equal("X3", Game.Text("Rank2Score"));
        Assert.Equal("1:50", Game.Text("Timer"));
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsAndTheLastTenSecondOverlay()
    {
        // After 1 s the timer reads 1:54. Setting timer to 11 shows the overlay at 0:10 one second
        // later, in minutes:seconds form.
        Game.Start("SampleScene");
        Engine.Run(1);
        Assert.Equal("1:54", Game.Text("Timer"));
        Assert.False(Game.Active("TimeLeft") || Game.Active("TimeLeftImage"));
        GWBGlobal.timer = 11;
        Engine.Run(1);
        Assert.Equal("0:10", Game.Text("TimeLeft"));
        Assert.True(Game.Active("TimeLeft") && Game.Active("TimeLeftImage"));
    }

    [Fact]
    public void FirstStartGuideShowsUntilTheFirstSoloRound()
    {
        // The guide and arrow go after one solo round is loaded. The second solo round shows the
        // joystick instead of the hand.
        Menu(0, 1);
        Assert.True(Game.Active("FirstStart"));
        Game.Load("SampleScene");
        Game.Load("GWBMainMenu");
        Assert.False(Game.Active("FirstStart") || Game.Active("Arrow"));
        Game.Load("SampleScene");
        Assert.True(Game.Active("Joystick") && !Game.Active("Hand"));
    }

    [Fact]
    public void SoloRoundEndStopsTheBotsPaysTheScoreAndShowsTheResults()
    {
        // The player's 4 food add to the 10 stored coins, giving 14. Bot 1's 6 beat them, so the
        // player sits in row 2, and that row's effect is the one enabled.
        Game.Reset();
        PlayerPrefs.SetInt("Coin", 10);
        Game.Load("SampleScene");
        Program.Touch("PlayerHead", "Food", 4);
        Program.Touch("Bot1Head", "Food", 6);
        Engine.Run(120);
        Assert.All(GameObject.FindGameObjectsWithTag("Ai"), b => Assert.False(b.transform.GetChild(0).GetComponent<NavMeshAgent>().enabled));
        Assert.True(Game.Get<GWBButtonEffect>("Rank2").enabled);
        Assert.False(Game.Get<GWBButtonEffect>("Rank1").enabled);
        Assert.Equal(14, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(16, Camera.main.transform.position.y, 3);
        Assert.InRange(Camera.main.orthographicSize, 71f, 72f);
        Assert.True(Game.Said("animation: Canvas plays") && Game.Said("activity: show_Inter_Ad()"));
        Assert.True(Game.Active("Menu") && Game.Active("DoubleCoins") && !Game.Active("TimeLeft"));
    }

    [Fact]
    public void RankingOrdersByScoreAndALastPlayerLeavesRowNineAlone()
    {
        // Bot i eats i pieces, so Bot 9 leads with 9, Bot 1 takes row 9, and Bob with 0 falls to
        // row 10, where his row's effect is enabled.
        Game.Reset();
        PlayerPrefs.SetString("GWBName", "Bob");
        Game.Load("SampleScene");
        for (int i = 1; i <= 9; i++)
        {
            Program.Touch("Bot" + i + "Head", "Food", i);
        }
        Engine.Run(117);
        Assert.Equal("1: Bot 9 (9)", Game.Text("Rank1Name"));
        Assert.Equal("9: Bot 1 (1)", Game.Text("Rank9Name"));
        Assert.Equal("10: Bob (0)", Game.Text("Rank10Name"));
        Assert.True(Game.Get<GWBButtonEffect>("Rank10").enabled);
    }

    [Fact]
    public void TeamRoundTotalsAlliesAgainstEnemiesAndPaysThePlayer()
    {
        // With Alliance set to 9, Bot 2 counts with the player (3 + 2 = 5) and Bot 7 counts
        // against them (4). At round end the enemy row moves down 80, its score and icon hide, and
        // the player's 3 are added to 5 coins, giving 8.
        Game.Reset();
        PlayerPrefs.SetInt("Coin", 5);
        GWBGlobal.Alliance = 9;
        Game.Load("TEAM");
        Program.Touch("PlayerHead", "Food", 3);
        Program.Touch("Bot2Head", "Food", 2);
        Program.Touch("Bot7Head", "Food", 4);
        Engine.Run(2);
        Assert.Equal("1: 友军联盟 (5)", Game.Text("Rank1Name"));
        Assert.Equal("X3", Game.Text("Rank1Score"));
        Assert.Equal("2: 敌军联盟 (4)", Game.Text("Rank2Name"));

        float y = Game.Obj("Rank2").transform.localPosition.y;
        Engine.Run(116);
        Assert.Equal(y - 80, Game.Obj("Rank2").transform.localPosition.y);
        Assert.False(Game.Active("Rank2Score") || Game.Active("Rank2Icon") || Game.Active("Hud"));
        Assert.True(Game.Active("Rank1Icon"));
        Assert.Equal(8, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void TeamRowsPutAlliesFirstOnATieAndTheLeadingEnemiesFirstOtherwise()
    {
        // With the statics reset, the player's 2 tie Bot 9's 2 and the allies stay first. Bot 8's
        // extra piece makes the enemies 3, and they take row 1.
        Game.Start("TEAM");
        GWBGlobal g = Game.Find<GWBGlobal>();
        Program.Touch("PlayerHead", "Food", 2);
        Program.Touch("Bot9Head", "Food", 2);
        g.RankRefreshT();
        Assert.Equal("1: 友军联盟 (2)", Game.Text("Rank1Name"));
        Program.Touch("Bot8Head", "Food");
        g.RankRefreshT();
        Assert.Equal("1: 敌军联盟 (3)", Game.Text("Rank1Name"));
        Assert.Equal("X2", Game.Text("Rank2Score"));
    }
}
