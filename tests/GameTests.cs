using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's jobs, played through the example's scenes on the stand-in's frames, with input
/// set as the start's commands set it.</summary>
public class GameTests
{
    /// <summary>
    /// Gives the first match in the engine's object order, or null when none is active.
    /// </summary>
    static T Find<T>() => Object.FindObjectsOfType<T>().FirstOrDefault();
    static PlayerBehaviour Player => Find<PlayerBehaviour>();
    static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    static string Label(string name) => Named(name).GetComponent<Text>().text;
    /// <summary>
    /// Prefabs are not live, so only copies in the scene count, never the template.
    /// </summary>
    static int Count(string tag) => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.tag == tag);
    /// <summary>
    /// One digit per panel, 1 when shown: "010" means only the second panel is shown.
    /// </summary>
    static string Shown(params GameObject[] panels) => string.Concat(panels.Select(p => p.activeSelf ? 1 : 0));

    /// <summary>Loads a scene and runs its first frame, with the scripts' static fields reset.</summary>
    static void Load(string scene)
    {
        // Value types get their default (0, false) and everything else gets null, so scores and
        // states do not carry over between tests.
        foreach (var f in typeof(PlayerBehaviour).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (!f.IsLiteral)
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Application.quitAsked = false;
        // Registered again because a test may have replaced a scene builder.
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // The first frame applies the load at its end; the second runs the new objects' Awake,
        // Start and Update.
        Host.Run("wait 0.04");
    }

    /// <summary>Sends in a copy of the prefab where the target stands, for one frame.</summary>
    static void Hit(GameObject prefab, Component target)
    {
        // The copy and the target share a position, so their boxes overlap and the frame's physics
        // step sends the enter messages once.
        Object.Instantiate(prefab).transform.position = target.transform.position;
        Host.Run("wait 0.02");
    }

    static EnemyBehaviour Enemy(GameObject prefab)
    {
        var enemy = Object.Instantiate(prefab);
        enemy.transform.position = new Vector3(20, 0);
        return enemy.GetComponent<EnemyBehaviour>();
    }

    /// <summary>
    /// The spawner is only removed at the end of the next frame, so it still runs during that
    /// frame.
    /// </summary>
    static void NoSpawns() => Object.Destroy(Find<SpawnEnemy>().gameObject);

    [Fact]
    public void IntroGoesToTheMenuWhenTheMovieEndsAndAtOnceOnReturn()
    {
        Load("Intro");
        Assert.True(Find<RawImage>().texture is MovieTexture { isPlaying: true });
        Host.Run("wait 2.9");
        Assert.Equal("Intro", Engine.scene);
        Host.Run("wait 0.2");
        Assert.Equal("Menu", Engine.scene);
        Load("Intro");
        // Return is held for one frame, so GetKeyDown sees it once.
        Host.Run("key Return");
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void MenuShowsOnePanelAtATimeAndQuits()
    {
        Load("Menu");
        var menu = Find<MenuController>();
        Assert.Equal("100", Shown(menu.Menu, menu.MenuName, menu.Ranking));
        Host.Run("click ChamarMenuName");
        Assert.Equal("010", Shown(menu.Menu, menu.MenuName, menu.Ranking));
        Host.Run("click ChamarRanking");
        Assert.Equal("001", Shown(menu.Menu, menu.MenuName, menu.Ranking));
        Host.Run("click MenuC");
        Assert.Equal("100", Shown(menu.Menu, menu.MenuName, menu.Ranking));
        Host.Run("click Sair");
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void PlayWithANameOpensTheLevelWithTheHuntersName()
    {
        Load("Menu");
        Host.Run("click ChamarMenuName");
        // This only works because ChamarMenuName showed the panel that holds EdtName.
        Host.Run("type Van Helsing");
        Host.Run("click Play");
        // The load is applied at the end of the click's frame, and this frame runs the level's
        // Awake, Start and Update.
        Host.Run("wait 0.02");
        Assert.Equal("Fase01", Engine.scene);
        Assert.Equal("Hunter: Van Helsing", Label("txtName"));
        Assert.Equal(gameState.PLAY, GameController.currentState);

        // A GameController listed after the player does not freeze the level.
        var build = Engine.scenes["Fase01"];
        // The builder is wrapped so that a second GameController is made after all of the level's
        // objects.
        Engine.scenes["Fase01"] = () => { build(); new GameObject("GameController").AddComponent<GameController>(); };
        SceneManager.LoadScene("Fase01");
        Host.Run("wait 0.04");
        Assert.Equal(gameState.PLAY, GameController.currentState);
    }

    [Fact]
    public void PlayerWalksJumpsAndTurnsRound()
    {
        Load("Fase01");
        var player = Player.transform;
        Host.Run("hold Right 0.5");
        Assert.InRange(player.position.x, 2, 3);
        Assert.True(Player.GetComponent<Animator>().GetBool("Walk"));
        Host.Run("hold Jump 0.3");
        Assert.True(player.position.y > 1);
        Host.Run("wait 2");
        // The ground's top at -0.5 plus the player's half height of 0.5 puts the player at exactly
        // 0.
        Assert.Equal(0, player.position.y);
        Host.Run("hold Left 0.1");
        // Facing left flips Spawn's 1.2 offset to -1.2, so the next arrow starts on the player's
        // left.
        Assert.Equal(-1, player.localScale.x);
        Assert.False(Player.facingRight);
        Host.Run("hold Fire1 0.1");
        Assert.True(Named("NormalArrow").transform.position.x < player.position.x);
        Assert.Equal(100, BarsBehaviour.LM);
    }

    [Fact]
    public void FireShootsAnArrowASecondAndDemonArrowsFromFullBlood()
    {
        Load("Fase01");
        // 125 frames of Fire1; three arrows means one shot per second.
        Host.Run("hold Fire1 2.5");
        Assert.Equal(3, Count("NormalArrow"));
        Assert.True(Named("NormalArrow").transform.position.x > 20);
        BarsBehaviour.DM = 100;
        Host.Run("wait 1");
        Host.Run("hold Fire1 0.1");
        // With full blood the next shot is a BurstArrow, and no new NormalArrow appears.
        Assert.Equal(3, Count("NormalArrow"));
        Assert.Equal(1, Count("BurstArrow"));
    }

    [Fact]
    public void CameraFollowsThePlayerOnlyBetweenItsLimits()
    {
        Load("Fase01");
        var camera = Find<CamPlayer>().transform;
        Host.Run("hold Right 1");
        Assert.Equal(Player.transform.position.x, camera.position.x);
        Host.Run("hold Right 2");
        Assert.True(Player.transform.position.x > 12);
        // LimD at x 10 holds the camera back while the player is past 12.
        Assert.InRange(camera.position.x, 9.5f, 10);
    }

    [Fact]
    public void EnemyWalksAndFiresEveryThreeSeconds()
    {
        Load("Fase01");
        var enemy = Enemy(Find<SpawnEnemy>().Enemy);
        NoSpawns();
        Host.Run("wait 2.9");
        // 2.9 s at speed -1 from x 20 gives 17.1, checked to one decimal place.
        Assert.Equal(17.1f, enemy.transform.position.x, 1);
        Assert.Equal(0, Count("PoisonArrow"));
        Host.Run("wait 0.2");
        Assert.Equal(1, Count("PoisonArrow"));
        Host.Run("wait 3");
        Assert.Equal(2, Count("PoisonArrow"));
    }

    [Fact]
    public void ArrowsHurtAnEnemyByTagAndItsDeathPays()
    {
        Load("Fase01");
        var spawner = Find<SpawnEnemy>();
        NoSpawns();
        var enemy = Enemy(spawner.Enemy);
        // The asserts give the damage per arrow: NormalArrow 5 (30 to 25) and PoisonArrow 10 (25
        // to 15). BurstArrow then kills, paying Points 10 and Blood 25 only once, as the repeated
        // hit shows.
        enemy.Life = 30;
        Hit(Player.ArrowPrefab, enemy);
        Assert.Equal(25, enemy.Life);
        Hit(enemy.ObjPrefab, enemy);
        Assert.Equal(15, enemy.Life);
        Hit(Player.ArrowPrefab2, enemy);
        Assert.Equal((10f, 25f, 1), (PlayerBehaviour.Points, BarsBehaviour.DM, PlayerBehaviour.Kills));
        Hit(Player.ArrowPrefab, enemy);
        Assert.Equal((10f, 25f, 1), (PlayerBehaviour.Points, BarsBehaviour.DM, PlayerBehaviour.Kills));
        Host.Run("wait 1");
        Assert.False(enemy);

        var boss = Enemy(spawner.Boss);
        boss.transform.position = new Vector3(30, 0);
        boss.Life = 5;
        Hit(Player.ArrowPrefab, boss);
        // A boss kill counts in both Kills and KillBoss and leaves DM at 0.
        Assert.Equal((2, 1, 0f), (PlayerBehaviour.Kills, PlayerBehaviour.KillBoss, BarsBehaviour.DM));
    }

    [Fact]
    public void TouchesAndArrowsHurtThePlayerAndDeathShowsLoseASecondLater()
    {
        Load("Fase01");
        NoSpawns();
        var player = Player;
        var enemy = Find<SpawnEnemy>().Enemy;
        // A touch from an enemy copy costs its Damage of 10, and each of the next three arrows
        // costs 10 more, taking life from 90 to 60.
        Hit(enemy, player);
        Assert.Equal(90, BarsBehaviour.LM);
        Hit(player.ArrowPrefab, player);
        Hit(enemy.GetComponent<EnemyBehaviour>().ObjPrefab, player);
        Hit(player.ArrowPrefab2, player);
        Assert.Equal(60, BarsBehaviour.LM);
        // Below one arrow's damage, so the next hit kills.
        BarsBehaviour.LM = 5;
        Hit(player.ArrowPrefab, player);
        Assert.Equal(gameState.WAIT, GameController.currentState);
        // Lose appears between 0.9 and 1.1 s after the death, and the player object is gone by 1.6
        // s.
        Host.Run("wait 0.9");
        Assert.False(player.Lose.activeSelf);
        Host.Run("wait 0.2");
        Assert.True(player.Lose.activeSelf);
        Host.Run("wait 0.5");
        Assert.False(player);

        // With the player gone, MenuControllerGame keeps Lose shown; a new round opens without it.
        player.Lose.SetActive(false);
        // Hidden by hand, then shown again after one frame.
        Host.Run("wait 0.02");
        Assert.True(player.Lose.activeSelf);
        Host.Run("click IrParaCena");
        Assert.Equal("Menu", Engine.scene);
        Host.Run("click Play");
        Host.Run("wait 0.04");
        // Both panels are hidden in the new round.
        Assert.Equal("00", Shown(Player.Lose, Player.Win));
    }

    [Fact]
    public void ThirdBossKillWins()
    {
        Load("Fase01");
        var player = Player;
        var boss = Enemy(Find<SpawnEnemy>().Boss);
        NoSpawns();
        // Two earlier boss kills, so this one is the third.
        PlayerBehaviour.KillBoss = 2;
        boss.Life = 5;
        Hit(player.ArrowPrefab, boss);
        Assert.True(player.Win.activeSelf);

        // MenuControllerGame shows Win as well.
        Object.Destroy(player.gameObject);
        Host.Run("wait 0.02");
        player.Win.SetActive(false);
        Host.Run("wait 0.02");
        Assert.True(player.Win.activeSelf);

        // A new round opens unwon, and two bosses killed by one arrow take 2 boss kills to 4 and win.
        Host.Run("click IrParaCena");
        Host.Run("click Play");
        Host.Run("wait 0.04");
        Assert.False(Player.Win.activeSelf);
        var prefab = Find<SpawnEnemy>().Boss;
        NoSpawns();
        PlayerBehaviour.KillBoss = 2;
        // Both boss copies stand at x 20, so one arrow copy overlaps both and kills both in one
        // step, taking KillBoss from 2 to 4.
        Enemy(prefab).Life = 5;
        Enemy(prefab).Life = 5;
        Hit(Player.ArrowPrefab, Find<EnemyBehaviour>());
        Assert.Equal(4, PlayerBehaviour.KillBoss);
        Assert.True(Player.Win.activeSelf);
    }

    [Fact]
    public void BarsShowTheMetersWithBloodShownFullPastAHundred()
    {
        Load("Fase01");
        // Blood over 100 still reads "100%", and life at 40 fills the bar to 0.4.
        BarsBehaviour.DM = 120;
        BarsBehaviour.LM = 40;
        Host.Run("wait 0.04");
        Assert.Equal("100%", Label("txtBlood"));
        Assert.Equal("40%", Label("txtLife"));
        Assert.Equal(0.4f, Named("LifeBar").GetComponent<Image>().fillAmount, 3);
        BarsBehaviour.DM = 30;
        Host.Run("wait 0.02");
        Assert.Equal("30%", Label("txtBlood"));
    }

    [Fact]
    public void SpawnerSendsAnEnemyAfterItsDelayAndABossOnceKillsReachItsCount()
    {
        Load("Fase01");
        var spawner = Find<SpawnEnemy>();
        // The start and end delays are equal, so the wait is 3 s whatever value is drawn.
        spawner.tempo = spawner.tempoEnemyI = spawner.tempoEnemyF = 3;
        Host.Run("wait 2.9");
        Assert.Empty(Object.FindObjectsOfType<EnemyBehaviour>());
        Host.Run("wait 0.2");
        Assert.Single(Object.FindObjectsOfType<EnemyBehaviour>());
        // Kills at NumEnemy makes the next spawn a boss, and Kills then goes back to 0.
        PlayerBehaviour.Kills = spawner.NumEnemy;
        Host.Run("wait 3");
        Assert.Single(Object.FindObjectsOfType<EnemyBehaviour>(), e => e.Boss);
        Assert.Equal(0, PlayerBehaviour.Kills);
    }

    [Fact]
    public void WalkingIntoTheMoneyPicksItUp()
    {
        Load("Fase01");
        // The money sits at x 4, so one second of walking right reaches it for its 50 Points.
        Host.Run("hold Right 1");
        Assert.Equal(50, PlayerBehaviour.Points);
        Assert.Null(Named("Money"));
    }

    [Fact]
    public void EnemyIAMovesItsObject()
    {
        Load("Fase01");
        Host.Run("wait 1");
        // Speed -1 for one second from x 0 ends near -1.
        Assert.Equal(-1, Named("Bat").transform.position.x, 1);
    }
}
