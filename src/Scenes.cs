/*
 * Builds the game's scenes in code: Register maps each scene name to a builder that Engine.Load
 * runs, so Register must be called before the first Load. Each builder creates objects through
 * Obj, which places them relative to a parent, and then adds components and sets the fields the
 * scripts read. Objects passed to Engine.Prefab leave the scene and serve only as templates for
 * later copies. Objects made inactive keep their texts and buttons out of the engine's searches
 * until something shows them.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The four scenes laid out in code for the engine stand-in: the objects, components and Inspector
/// values that the scripts look up, with blank clips for music and sounds.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // GameScene is stored under the key "2차", so loading that name builds it; GameOver and Win
        // are one object each.
        Engine.Layouts["StartScene"] = StartScene;
        Engine.Layouts["2차"] = GameScene;
        Engine.Layouts["GameOver"] = () => Obj("GameOver").AddComponent<GameOver>();
        Engine.Layouts["Win"] = () => Obj("Win").AddComponent<WinPage>();
    }

    /// <summary>
    /// An object placed x, y, z from its parent (or the origin).
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        Vector3 origin = new Vector3(0, 0, 0);
        // Parenting takes the new object out of the scene roots, and the offset is added to the
        // parent's current place: with SpawnPoint at z 20, Point1 at (20, 0, -20) lands at (20, 0,
        // 0).
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            origin = parent.transform.position;
        }
        // Position is set after parenting because the parent setter moves nothing; later moves of
        // the parent carry the child along.
        go.transform.position = origin + new Vector3(x, y, z);
        // Inactive objects and their children are skipped by Engine.All, GameObject.Find and the
        // frame loop.
        go.SetActive(active);
        return go;
    }

    static Collider Col(GameObject go, float radius)
    {
        Collider col = go.AddComponent<Collider>();
        // Two enabled colliders on different roots touch when their centers are closer than the
        // sum of their radii; for example, 0.3 for gold plus 0.5 for the player gives 0.8.
        col.radius = radius;
        return col;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void StartScene()
    {
        Obj("StartPage").AddComponent<StartPage>().bgm = new AudioClip();
        // This player has no Charactor, so the status line shows its place but no HP.
        Obj("Player", tag: "player");
        GameObject points = Obj("SpawnPoint", z: 20);
        Obj("Point1", points, 20, 0, -20);
        Obj("Point2", points, -20, 0, -20);
        // The walker leaves the scene before its components are added, so they get no messages
        // until a copy is instantiated.
        GameObject walker = Engine.Prefab(Obj("Walker"));
        walker.AddComponent<NavMeshAgent>().speed = 3;
        walker.AddComponent<OpenNav>();
        Obj("OpeningSpawn").AddComponent<OpeningSpawn>().prefab = new[] { walker };
    }

    static void GameScene()
    {
        GameObject camera = Obj("Main Camera");
        GameObject player = Obj("Player", tag: "player");
        CameraMove follow = camera.AddComponent<CameraMove>();
        follow.player = player;
        follow.offsetY = 8;
        follow.offsetZ = -6;
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        Col(player, 0.5f);
        Charactor charactor = player.AddComponent<Charactor>();
        charactor.PlayerMAXHP = 150;
        charactor.PlayerHP = 150;
        charactor.RunSound = new AudioClip();
        // The weapon is a child of the player, so their colliders share a root and never touch
        // each other; with radius 1 against a monster's 0.5, a contact starts when they are under
        // 1.5 apart.
        GameObject weapon = Obj("Weapon", player);
        weapon.AddComponent<WeaponTrigger>().AttackPower = 10;
        PlayerAttack attack = player.AddComponent<PlayerAttack>();
        attack.attackTrigger = Col(weapon, 1f);         //무기 사거리
        attack.AttackSound = new AudioClip();
        HPbar bar = player.AddComponent<HPbar>();
        // The slider is its own root, not a child of the player, so it does not follow the
        // player's moves; Head does.
        bar.HPBar = Obj("HPBar").AddComponent<Slider>();
        bar.HPBar.gameObject.AddComponent<HpBarTarget>().target = camera.transform;
        bar.HeadUpPosition = Obj("Head", player, y: 2);

        GameObject system = Obj("GameSystem");
        system.AddComponent<GameTrigger>();
        system.AddComponent<Envent>().bgm = new AudioClip();

        // 스폰 지점: 플레이어에서 5 떨어진 네 곳
        GameObject points = Obj("SpawnPoint", z: 5);
        Obj("Point1", points, 5, 0, -5);
        Obj("Point2", points, -5, 0, -5);
        Obj("Point3", points, 0, 0, -10);
        GameObject gold = Engine.Prefab(Obj("Gold", tag: "Money"));
        Col(gold, 0.3f);
        gold.AddComponent<GoldTrigger>();
        GameObject heal = Engine.Prefab(Obj("HealPack", tag: "HealPack"));
        Col(heal, 0.6f);
        SpwanPoint spawn = Obj("SpawnTrigger").AddComponent<SpwanPoint>();
        // While disabled, the spawner gets no Start or Update; setting enabled to true later sends
        // OnEnable through Refresh.
        spawn.enabled = false;
        // The array also holds SpawnPoint's own transform, so the four places are (0, 0, 5), (5,
        // 0, 0), (-5, 0, 0) and (0, 0, -5).
        spawn.points = points.GetComponentsInChildren<Transform>();
        // Three monster prefabs, with HP 20, 30 and 40, power 5, 8 and 10, and attack speed 1.5,
        // 1.2 and 1.
        spawn.prefab = new[] { Monster(20, 5, 1.5f, gold, heal), Monster(30, 8, 1.2f, gold, heal), Monster(40, 10, 1f, gold, heal) };

        // Both panels start inactive, so MoneyText and every button under Stage_Start can't be
        // found, pressed or shown until their panel is activated.
        Label("MoneyText", Obj("Panel", Obj("InGame"), active: false), "");
        GameObject panel = Obj("Panel", Obj("Stage_Start"), active: false);
        Label("Night", Obj("Start_Stage_Panel", panel), "");
        GameObject ssb = Obj("SSB", panel);
        // StartButton and its Button sit on one object, the one Engine.Press("SSB") looks up by
        // name.
        ssb.AddComponent<StartButton>().startButton = ssb.AddComponent<Button>();
        Label("SSB_Label", ssb, "시작");
        Label("MoneyText2", panel, "");
        // Shop returns the button object, so the upgrade script lands beside the Button it reads;
        // a Sale of 500 matches the shown price text.
        AttackUpgrade attackUp = Shop(panel, "Attack", "공격력").AddComponent<AttackUpgrade>();
        attackUp.UpgradeButton = attackUp.GetComponent<Button>();
        attackUp.Sale = 500;
        DefenseUpgrade defenceUp = Shop(panel, "Defence", "방어력").AddComponent<DefenseUpgrade>();
        defenceUp.UpgradeButton = defenceUp.GetComponent<Button>();
        defenceUp.Sale = 500;
        SpeedUpgrade speedUp = Shop(panel, "Speed", "이동속도").AddComponent<SpeedUpgrade>();
        speedUp.UpgradeButton = speedUp.GetComponent<Button>();
        speedUp.Sale = 500;

        GameObject warning = Obj("Warning_Panel");
        // Warning_Panel stays active, but both messages start hidden.
        Label("No_Money", warning, "골드가 부족합니다").gameObject.SetActive(false);
        Label("Max_Level", warning, "더 이상 구매할 수 없습니다").gameObject.SetActive(false);
    }

    /// <summary>
    /// A shop panel: [0] label, [1] the button (NAME_Button), [2] the price.
    /// </summary>
    static GameObject Shop(GameObject panel, string name, string label)
    {
        // The children are made in the order label, button, price, which fixes their GetChild
        // indexes at 0, 1 and 2.
        GameObject shop = Obj(name + "_Point_Panel", panel);
        Label(name + "_Label", shop, label);
        GameObject button = Obj(name + "_Button", shop);
        button.AddComponent<Button>();
        Label(name + "_Price", shop, "500원");
        return button;
    }

    /// <summary>
    /// A monster prefab: a root whose child, tagged "monster", fights; its child 0 is the model.
    /// </summary>
    static GameObject Monster(int hp, int power, float attackSpeed, GameObject gold, GameObject heal)
    {
        // The prefab root leaves the scene, and the tagged Monster child is parented under it at
        // the same place.
        GameObject monster = Obj("Monster", Engine.Prefab(Obj("Monster_Root")), tag: "monster");
        Col(monster, 0.5f);
        monster.AddComponent<NavMeshAgent>().speed = 2;
        monster.AddComponent<Animator>();
        MonsterAI ai = monster.AddComponent<MonsterAI>();
        ai.HPMAX = hp;
        ai.HP = hp;
        ai.AttackPower = power;
        ai.AttackSpeed = attackSpeed;
        monster.AddComponent<DropItem>().items = new[] { gold, heal };
        MonsterHPBar bar = monster.AddComponent<MonsterHPBar>();
        // Model must be created first so that it is child 0; HPBar and Head come after it, and
        // here the HPBar is a child, so it moves with the monster.
        Obj("Model", monster);
        bar.HPBar = Obj("HPBar", monster).AddComponent<Slider>();
        bar.HeadUpPosition = Obj("Head", monster, y: 2);
        // The root is returned so that a copy takes the whole tree; counting by the "monster" tag
        // finds the child.
        return monster.transform.parent.gameObject;
    }
}
