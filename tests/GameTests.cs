/*
 * Plays the game through its scenes with no real player and checks each job against the numbers it
 * should produce: title screen, new game, waves, combat, drops, shop, healing, losing and winning.
 * Every test starts from Load, which clears the upgrade prefs and the input axes, and most go on
 * through Game to the first night's panel. From there a test presses the panel's start button,
 * clicks to swing or sets prefs directly, then runs the clock and reads components, prefs, texts
 * and the active scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics: one test at a time, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, then the rules the jobs rest on, played through the scene layouts as the start
/// plays them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs once, before any test, so every Load below can find its scene layout.
    /// </summary>
    static GameTests() => Scenes.Register();

    static void Load(string scene)
    {
        // Upgrades live in prefs that outlive a scene, so they go back to zero here. Without this,
        // an attack or defence bonus set by an earlier test would change this test's damage
        // numbers.
        PlayerPrefs.SetInt("AU", 0);
        PlayerPrefs.SetInt("DU", 0);
        PlayerPrefs.SetFloat("SU", 0);
        // Input is also static, so a test that walked would otherwise keep walking.
        Engine.Move(0, 0);
        Engine.Load(scene);
    }

    /// <summary>The game scene once the first night's panel shows.</summary>
    static void Game()
    {
        // "2차" is the scene a title click leads to. The short run lets its first night's panel
        // appear.
        Load("2차");
        Engine.Run(0.3f);
    }

    /// <summary>Clicks every 0.32 s, at most tries times, until the night panel's button shows again.</summary>
    static void SwingUntilThePanelReturns(int tries)
    {
        // The button is gone for a whole wave and comes back with the next night's panel. Each try
        // adds about 0.3 s, so 150 tries allow roughly 45 s.
        for (int i = 0; i < tries && GameObject.Find("SSB") == null; i++)
        {
            Engine.Click();
            Engine.Run(0.3f);
        }
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Get<Text>(name).text;
    static GameObject PlayerObject => GameObject.FindWithTag("player");
    static Charactor Player => PlayerObject.GetComponent<Charactor>();
    static GameObject[] Monsters => GameObject.FindGameObjectsWithTag("monster");
    /// <summary>
    /// Child 0 is the not-enough-gold warning and child 1 is the past-the-limit warning, as the
    /// shop test shows.
    /// </summary>
    static GameObject Warning(int index) => GameObject.Find("Warning_Panel").transform.GetChild(index).gameObject;

    [Fact]
    public void TitleScreenPlaysMusicSendsWalkersAndClickStartsTheGame()
    {
        Load("StartScene");
        Engine.Run(1.1f);
        Assert.True(Get<AudioSource>("StartPage") is { isPlaying: true, loop: true });
        // Three walkers are out after 1.1 s. Ten seconds later between one and six remain, and
        // none is closer than 12 units to the player.
        Assert.Equal(3, Engine.All<OpenNav>().Count);
        Engine.Run(10f);
        Assert.InRange(Engine.All<OpenNav>().Count, 1, 6);
        Assert.All(Engine.All<OpenNav>(), w => Assert.True(Vector3.Distance(w.transform.position, PlayerObject.transform.position) >= 12));
        Engine.Click();
        Assert.Equal("2차", Engine.Scene);
    }

    [Fact]
    public void NewGameResetsAndShowsTheFirstNight()
    {
        PlayerPrefs.SetInt("GetMoney", 999);
        PlayerPrefs.SetInt("StageNumber", 5);
        PlayerPrefs.SetInt("Enable", 1);
        Game();
        Assert.Equal(0, PlayerPrefs.GetInt("GetMoney"));
        Assert.Equal("1일밤", Text("Night"));
        Assert.NotNull(GameObject.Find("SSB"));
        // The gold readout starts empty and only fills in later, so it reads "0" after 2.5 s.
        Assert.Equal("", Text("MoneyText2"));
        Engine.Run(2.5f);
        Assert.Equal("0", Text("MoneyText2"));
    }

    [Fact]
    public void StartButtonStartsTheNightsWave()
    {
        Game();
        Assert.True(Engine.Press("SSB"));
        Assert.Null(GameObject.Find("SSB"));
        Assert.NotNull(GameObject.Find("MoneyText"));
        // The press moves the stage count from 0 to 1. The wave tests below use this by setting it
        // one below the night they want.
        Assert.Equal(1, PlayerPrefs.GetInt("StageNumber"));
        Engine.Run(0.18f);
        Assert.Empty(Monsters);
        Engine.Frame();
        GameObject monster = Assert.Single(Monsters);
        // The first monster appears in the frame just after 0.18 s, standing on one of the
        // trigger's spawn points. A second follows within the next second.
        Assert.Contains(Get<SpwanPoint>("SpawnTrigger").points, p => Vector3.Distance(p.position, monster.transform.position) < 0.01f);
        Engine.Run(1f);
        Assert.Equal(2, Monsters.Length);
        Assert.Null(GameObject.Find("SSB"));
    }

    [Fact]
    public void AxesMoveTurnAndAnimateThePlayerWithCameraAndBarFollowing()
    {
        Game();
        PlayerPrefs.SetFloat("SU", 0.2f);
        Engine.Move(1, 0);
        Engine.Run(1f);
        Transform player = PlayerObject.transform;
        // At speed bonus 0.2, one second of full right input carries the player to x = 2 and turns
        // it to face +x.
        Assert.Equal(2f, player.position.x, 3);
        Assert.Equal(1f, player.forward.x, 3);
        Assert.True(Player.GetComponent<Animator>().GetBool("RunChk"));
        Assert.True(Player.GetComponent<AudioSource>().isPlaying);
        // The camera keeps a fixed offset of (0, 8, -6) from the player.
        Assert.Equal(0f, Vector3.Distance(player.position + new Vector3(0, 8, -6), GameObject.Find("Main Camera").transform.position), 3);
        Assert.Equal(GameObject.Find("Head").transform.position, GameObject.Find("HPBar").transform.position);
        Engine.Move(0, 0);
        Engine.Run(0.1f);
        Assert.False(Player.GetComponent<Animator>().GetBool("RunChk"));
        Assert.False(Player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SwingHurtsMonstersInReachOncePlusAttackUpgrades()
    {
        Game();
        Engine.Press("SSB");
        Engine.Run(2.1f);
        MonsterAI monster = Monsters[0].GetComponent<MonsterAI>();
        Slider bar = monster.GetComponent<MonsterHPBar>().HPBar;
        Engine.Click();
        Engine.Run(0.4f);
        // One swing takes 10 from a 20 HP monster, so the bar reads 0.5. With attack bonus 5 the
        // next swing deals 15, and 10 - 15 = -5 hides the bar.
        Assert.Equal(10, monster.HP);
        Assert.Equal(0.5f, bar.value);
        PlayerPrefs.SetInt("AU", 5);
        Engine.Click();
        Engine.Run(0.1f);
        Assert.Equal(-5, monster.HP);
        Assert.False(bar.gameObject.activeInHierarchy);
    }

    [Fact]
    public void MonstersHitThePlayerOnArrivalThenEveryAttackSpeed()
    {
        Game();
        Engine.Press("SSB");
        Engine.Run(2.3f);
        // The first monster reaches the player within 2.3 s and its arrival hit takes 150 to 145.
        // The next hit lands between 3.1 s and 3.3 s.
        Assert.Equal(145, Player.PlayerHP);
        Engine.Run(0.8f);
        Assert.Equal(145, Player.PlayerHP);
        Engine.Run(0.2f);
        Assert.Equal(140, Player.PlayerHP);
    }

    [Fact]
    public void DeadMonsterDropsGoldThatIsPickedUpAndHealPacksHeal()
    {
        Game();
        Engine.Press("SSB");
        Engine.Run(2.1f);
        Engine.Click();
        Engine.Run(0.4f);
        Engine.Click();
        Engine.Run(1f);
        int gold = PlayerPrefs.GetInt("GetMoney");
        // This is the first night's coin range, so the one coin from this kill is worth 100 to
        // 249.
        Assert.InRange(gold, 100, 249);
        Assert.Equal(gold.ToString(), Text("MoneyText"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Money"));

        Player.PlayerHP = 50;
        GameObject heal = Get<SpwanPoint>("SpawnTrigger").prefab[0].GetComponentsInChildren<DropItem>()[0].items[1];
        GameObject pack = Object.Instantiate(heal, PlayerObject.transform.position, Quaternion.identity);
        Engine.Run(0.1f);
        // The heal pack comes from the monster prefab's drop list, entry 1. It is dropped onto the
        // player, lifts HP from 50 to 102.5, and is gone afterwards.
        Assert.Equal(102.5f, Player.PlayerHP);
        Assert.DoesNotContain(pack, GameObject.FindGameObjectsWithTag("HealPack"));
    }

    [Fact]
    public void ClickingClearsTheFirstNightAndTheNextNightsPanelShowsTheGold()
    {
        Game();
        Engine.Press("SSB");
        SwingUntilThePanelReturns(150);
        Assert.Equal("2일밤", Text("Night"));
        Engine.Run(3f);
        // The first night's wave is eight monsters, each dropping one coin of 100 to 249. That
        // gives 8 × 100 = 800 up to 8 × 249 = 1992.
        Assert.InRange(PlayerPrefs.GetInt("GetMoney"), 800, 1992);
        Assert.Equal(PlayerPrefs.GetInt("GetMoney").ToString(), Text("MoneyText2"));
    }

    [Fact]
    public void ShopButtonsSpendGoldAddUpgradesAndRaiseTheirPrices()
    {
        Game();
        PlayerPrefs.SetInt("GetMoney", 2000);
        Assert.True(Engine.Press("Attack_Button"));
        Assert.True(Engine.Press("Defence_Button"));
        Assert.True(Engine.Press("Speed_Button"));
        // Each first purchase costs 500, and 2000 - 3 × 500 = 500 is left. Each price then rises
        // to 700.
        Assert.Equal(500, PlayerPrefs.GetInt("GetMoney"));
        Assert.Equal((5, 5, 0.2f), (PlayerPrefs.GetInt("AU"), PlayerPrefs.GetInt("DU"), PlayerPrefs.GetFloat("SU")));
        Assert.All(new[] { "Attack", "Defence", "Speed" }, name => Assert.Equal("700원", Text(name + "_Price")));
    }

    [Fact]
    public void StandingStillLosesAndAClickOnGameOverReturnsToTheTitle()
    {
        Game();
        Engine.Press("SSB");
        for (int i = 0; i < 40 && Engine.Scene == "2차"; i++) Engine.Run(1f);
        Assert.Equal("GameOver", Engine.Scene);
        Engine.Click();
        Assert.Equal("StartScene", Engine.Scene);
    }

    [Fact]
    public void AClickOnTheWinScreenReturnsToTheTitle()
    {
        Load("Win");
        Engine.Click();
        Assert.Equal("StartScene", Engine.Scene);
    }

    [Fact]
    public void ShopRefusesWithoutEnoughGoldAndPastItsLimit()
    {
        Game();
        foreach ((string name, int limit) in new[] { ("Attack", 21), ("Defence", 51), ("Speed", 51) })
        {
            // 잔액 0, 그리고 가격을 내면 0이 남는 경우 모두 거절
            foreach (int money in new[] { 0, 500 })
            {
                PlayerPrefs.SetInt("GetMoney", money);
                Engine.Press(name + "_Button");
                Assert.True(Warning(0).activeInHierarchy);
                Assert.Equal(money, PlayerPrefs.GetInt("GetMoney"));
                Engine.Run(1.1f);
                Assert.False(Warning(0).activeInHierarchy);
            }
            PlayerPrefs.SetInt("GetMoney", 1000000);
            // This makes limit + 1 presses, but the price ends at 500 + 200 × limit, so only limit
            // purchases go through. For Attack that is 22 presses, 21 purchases and a price of
            // 4700원. The refused last press brings up warning 1.
            for (int i = 0; i <= limit; i++) Engine.Press(name + "_Button");
            Assert.Equal(500 + 200 * limit + "원", Text(name + "_Price"));
            Assert.True(Warning(1).activeInHierarchy);
            Engine.Run(1.1f);
            Assert.False(Warning(1).activeInHierarchy);
        }
    }

    [Fact]
    public void DefenceCutsDamageAndAHitAtZeroHpKillsThePlayer()
    {
        Game();
        PlayerPrefs.SetInt("DU", 20);
        Engine.Frame();
        // With defence 20, a hit of 10 takes full HP 150 down to 142, a loss of 8.
        Player.PDamage(10);
        Assert.Equal(142, Player.PlayerHP);
        Player.PlayerHP = 0;
        Player.PDamage(10);
        Assert.Equal(0, Player.PlayerHP);
        Assert.True(Player.GetComponent<Animator>().GetBool("Dead"));
        Engine.Move(1, 0);
        Engine.Run(1.9f);
        // A dead player ignores movement. The scene switches to GameOver between 1.9 s and 2.1 s
        // after death.
        Assert.Equal(0, PlayerObject.transform.position.x);
        Assert.Equal("2차", Engine.Scene);
        Engine.Run(0.2f);
        Assert.Equal("GameOver", Engine.Scene);
    }

    [Fact]
    public void HealingStopsAtTheMaxHp()
    {
        Game();
        Player.PlayerHP = 140;
        PlayerPrefs.SetInt("Heal", 1);
        Engine.Frame();
        // A heal from 140 stops at 150, and the Heal flag is cleared after being used.
        Assert.Equal(150, Player.PlayerHP);
        Assert.Equal(0, PlayerPrefs.GetInt("Heal"));
    }

    [Fact]
    public void EachNightSpawnsItsWaveSizeAndTheFirstThreeOneMonsterKindEach()
    {
        int[] sizes = { 8, 9, 10, 18, 25, 29, 35 };
        for (int night = 1; night <= 7; night++)
        {
            Game();
            PlayerPrefs.SetInt("DU", 100);      // 방어력 100: 피해 없음 (회복은 HP를 150으로 되돌림)
            // The start press adds one to the stage count, so night - 1 here gives the wanted
            // night.
            PlayerPrefs.SetInt("StageNumber", night - 1);
            Engine.Press("SSB");
            // One second per monster plus a spare second is enough for the whole wave to appear.
            // Monster HP on nights 1 to 3 is 20, 30 and 40.
            Engine.Run(sizes[night - 1] + 1);
            Assert.Equal(sizes[night - 1], Monsters.Length);
            if (night <= 3) Assert.All(Monsters, m => Assert.Equal(10 + 10 * night, m.GetComponent<MonsterAI>().HPMAX));
        }
    }

    [Fact]
    public void GoldIsWorthTheNightsRange()
    {
        int[] low = { 100, 160, 210, 230, 250, 270, 290 };
        int[] high = { 249, 299, 319, 339, 359, 379, 399 };
        Game();
        GameObject gold = Get<SpwanPoint>("SpawnTrigger").prefab[0].GetComponentsInChildren<DropItem>()[0].items[0];
        for (int night = 1; night <= 7; night++)
        {
            // No start press happens here, so the stage count is the night itself.
            PlayerPrefs.SetInt("StageNumber", night);
            // Thirty fresh coins per night sample the random value widely enough to catch a range
            // that is off.
            GoldTrigger[] coins = Enumerable.Range(0, 30).Select(i => Object.Instantiate(gold, new Vector3(0, 0, 30), Quaternion.identity).GetComponent<GoldTrigger>()).ToArray();
            Engine.Frame();
            Assert.All(coins, c => Assert.InRange(c.DropMoney, low[night - 1], high[night - 1]));
        }
    }

    [Fact]
    public void ClearingTheSeventhNightReadsVictoryAndItsButtonLeadsToTheWinScene()
    {
        Game();
        PlayerPrefs.SetInt("DU", 100);      // 방어력 100: 피해 없음 (회복은 HP를 150으로 되돌림)
        // Setting the count to 6 means the start press begins the seventh night. Clearing that
        // wave brings the victory panel instead of a new night.
        PlayerPrefs.SetInt("StageNumber", 6);
        Engine.Press("SSB");
        SwingUntilThePanelReturns(400);
        Assert.Equal("승리의 밤", Text("Night"));
        Assert.Equal("승리", Text("SSB_Label"));
        Engine.Press("SSB");
        Engine.Run(0.5f);
        Assert.Equal("Win", Engine.Scene);
    }
}
