// The host's part of the scenes: the game's three scenes built in code as the editor would hold
// them (objects, components, inspector values, references, prefabs), with no art.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates stored as an offset
    /// from the parent. Width goes to localScale.x, which also sets the collider box's width.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, float width = 1)
    {
        var g = new GameObject(name);
        if (parent)
            g.transform.parent = parent.transform;
        g.transform.position = new Vector3(x, y);
        g.transform.localScale = new Vector3(width, 1, 1);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent: parent).AddComponent<T>();

    /// <summary>
    /// The collider box's size follows the object's scale; a trigger box reports touches but is not
    /// stood on.
    /// </summary>
    static void Box(GameObject g, bool isTrigger) => g.AddComponent<Collider2D>().isTrigger = isTrigger;

    static AudioSource Sound(GameObject g)
    {
        var s = g.AddComponent<AudioSource>();
        s.clip = new AudioClip();
        return s;
    }

    /// <summary>
    /// A prefab named and tagged alike, with a solid box and gravityScale 0 so that it flies level;
    /// the tests count copies by this tag.
    /// </summary>
    static GameObject Arrow(string tag)
    {
        var arrow = Obj(tag);
        arrow.tag = tag;
        arrow.isPrefab = true;
        Box(arrow, false);
        arrow.AddComponent<Rigidbody2D>().gravityScale = 0;
        return arrow;
    }

    /// <summary>
    /// Each enemy prefab gets its own Spawn child and its own arrow prefab. Instantiate copies the
    /// child and repoints Spawn, so every copy shoots from its own position.
    /// </summary>
    static GameObject Enemy(string name, float life, bool boss)
    {
        var g = Obj(name);
        g.isPrefab = true;
        Box(g, true);
        g.AddComponent<Animator>();
        var e = g.AddComponent<EnemyBehaviour>();
        e.Life = life;
        e.Points = boss ? 50 : 10;
        e.Blood = boss ? 50 : 25;
        e.Damage = 10;
        e.Speed = -1;
        e.Boss = boss;
        e.Shoot = e.FacingLeft = true;
        e.ObjSpeed = 300;
        e.ObjPrefab = Arrow("PoisonArrow");
        e.Spawn = Obj("Spawn", -1.2f, 0, g).transform;
        e.DevotoDano = Sound(g);
        e.DevotoMorte = Sound(g);
        e.HeroiDano = Sound(g);
        if (boss)
        {
            e.BossMorte = Sound(g);
            e.BossDano = Sound(g);
        }
        return g;
    }

    /// <summary>
    /// Each entry is a builder that the engine calls whenever that scene loads, so every load
    /// starts from new objects and inspector values.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Intro"] = () =>
        {
            var video = Obj("Video");
            video.AddComponent<RawImage>();
            video.AddComponent<AudioSource>();
            // A three-second movie; the Intro test waits on either side of this length.
            video.AddComponent<PlayVideo>().movie = new MovieTexture { length = 3, audioClip = new AudioClip() };
        };
        Engine.scenes["Menu"] = () =>
        {
            var menu = Obj("Canvas").AddComponent<MenuController>();
            menu.Menu = Obj("Menu");
            menu.MenuName = Obj("MenuName");
            menu.Ranking = Obj("Ranking");
            // EdtName sits under the MenuName panel, so it is only found, and "type" only reaches
            // it, while that panel is shown.
            menu.EdtName = Add<InputField>("EdtName", menu.MenuName);
        };
        Engine.scenes["Fase01"] = () =>
        {
            Obj("GameController").AddComponent<GameController>();
            // The ground is 200 wide and 1 high, centred at y -1, so its top is at -0.5; a
            // unit-high body resting on it stands at y 0.
            Box(Obj("Ground", 0, -1, width: 200), false);
            GameObject lose = Obj("Lose"), win = Obj("Win");
            lose.AddComponent<GoToScene>();
            win.AddComponent<GoToScene>();

            var player = Obj("Player");
            player.tag = "Player";
            player.AddComponent<Animator>();
            player.AddComponent<Rigidbody2D>();
            Box(player, false);
            var p = player.AddComponent<PlayerBehaviour>();
            p.facingRight = true;
            p.Speed = 5;
            p.jumpForce = 400;
            p.SpeedArrow = 500;
            p.groundCheck = Obj("groundCheck", 0, -0.52f, player).transform;
            p.Spawn = Obj("Spawn", 1.2f, 0, player).transform;
            p.ArrowPrefab = Arrow("NormalArrow");
            p.ArrowPrefab2 = Arrow("BurstArrow");
            p.ArrowSound = Sound(player);
            p.txtPoints = Add<Text>("txtPoints");
            p.Lose = lose;
            p.Win = win;

            var bars = Obj("HUD").AddComponent<BarsBehaviour>();
            bars.DropBar = Add<Image>("DropBar").gameObject;
            bars.LifeBar = Add<Image>("LifeBar").gameObject;
            bars.txtLife = Add<Text>("txtLife");
            bars.txtBlood = Add<Text>("txtBlood");
            bars.txtName = Add<Text>("txtName");
            bars.LifeMeter = 100;

            var camera = Obj("Camera").AddComponent<CamPlayer>();
            camera.Player = player.transform;
            camera.LimE = Obj("LimE", -5).transform;
            camera.LimD = Obj("LimD", 10).transform;

            // At x 12; the spawner's own transform is where enemies appear.
            var spawner = Obj("SpawnEnemy", 12).AddComponent<SpawnEnemy>();
            spawner.tempoEnemyI = 3;
            spawner.tempoEnemyF = 5;
            spawner.NumEnemyI = 3;
            spawner.NumEnemyF = 4;
            spawner.Spawn = spawner.transform;
            spawner.Enemy = Enemy("Enemy", 10, false);
            spawner.Boss = Enemy("Boss", 30, true);

            var money = Obj("Money", 4);
            Box(money, true);
            money.AddComponent<MoneyCollect>().Points = 50;
            Obj("Bat", 0, 4).AddComponent<EnemyIA>().Speed = -1;

            var menu = Obj("MenuControllerGame").AddComponent<MenuControllerGame>();
            menu.Lose = lose;
            menu.Win = win;
        };
    }
}
