/*
 * Builds each level's scene in code. Register maps level names to builder methods; each builder
 * makes plain GameObjects, adds the game's components and fills their fields with the values an
 * inspector would hold. GUI elements are placed at the viewport points declared here, so a
 * scripted click at the same point reaches them. The World builder sets up a radius-50 planet, a
 * camera aimed at a surface point, the hero spawner with seven hero prefabs, a coin, one enemy and
 * the HUD. Hero, strike and enemy prefabs come from Host.Prefab and stay outside the scene until
 * instantiated. Fields that only some components have are filled through Set, which skips any that
 * are absent.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part: each level's objects in their plainest form, with the game's own components
/// and the inspector values a scene would hold. Textures are blank placeholders.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Layers become masks by shifting: EnemyLayer 12 gives 1 &lt;&lt; 12 = 4096 and HeroLayer 9
    /// gives 1 &lt;&lt; 9 = 512, the values the strikes and the enemy test against.
    /// </summary>
    public const int HeroLayer = 9, GroundLayer = 10, EnemyLayer = 12;
    /// <summary>
    /// Index 0 is null so that worlds count from 1, as the loops over 1 to 7 below expect; each
    /// name serves both as a level name in Register and as a planet's object name in SelectWorld.
    /// </summary>
    public static readonly string[] Worlds = { null, "World", "SandWorld", "AridoWorld", "CemiteryWorld", "IceWorld", "EliseosWorld", "LavaWorld" };
    /// <summary>
    /// Counted from 1 like Worlds; HeroPrefab reads this array by the same index that
    /// PlayerSpawner.Players uses.
    /// </summary>
    public static readonly Type[] Heroes = { null, typeof(Zero), typeof(Oraf), typeof(Chloe), typeof(Kura), typeof(Koga), typeof(Shaw), typeof(PlayerController) };
    /// <summary>Prefabs that the heroes spawn; every other GameObject field of a hero is a child of it.</summary>
    static readonly string[] Spawned = { "Star", "atk", "TomarDano", "Slashobj", "SalshAfterRun", "Sekishik", "lasereffect" };

    // Where the buttons stand, in viewport units.
    public static readonly Vector3 Mission = new Vector3(0.5f, 0.5f, 0), Next = new Vector3(0.9f, 0.1f, 0), Back = new Vector3(0.1f, 0.1f, 0);
    /// <summary>
    /// Play shares its point with Next, which is harmless because Play is built only in SelectWorld
    /// and Next only in SelectPlayer.
    /// </summary>
    public static readonly Vector3 Play = new Vector3(0.9f, 0.1f, 0);
    /// <summary>
    /// Columns step by a tenth of the width: Slot(1) is at x 0.1 and Slot(7) at x 0.7, all at
    /// height 0.7. Shop uses the same columns at height 0.9, and Skill(1), Skill(2) and Skill(3)
    /// give x 0.8, 0.9 and 1.0.
    /// </summary>
    public static Vector3 Slot(int n) => new Vector3(0.1f * n, 0.7f, 0);
    public static Vector3 Shop(int n) => new Vector3(0.1f * n, 0.9f, 0);
    public static Vector3 Skill(int n) => new Vector3(0.7f + 0.1f * n, 0.1f, 0);

    /// <summary>A viewport point in screen pixels.</summary>
    public static Vector3 Screen(Vector3 viewport) => new Vector3(viewport.x * UnityEngine.Screen.width, viewport.y * UnityEngine.Screen.height, 0);

    /// <summary>
    /// A level is built only when it is loaded, and the seven world levels share the one World
    /// builder, so they differ in name alone.
    /// </summary>
    public static void Register()
    {
        Host.Level("Loading", () => Make("Loading").AddComponent<Loading>().time = 2);
        Host.Level("Menu", Menu);
        Host.Level("SelectPlayer", SelectPlayer);
        Host.Level("SelectWorld", SelectWorld);
        // Skip(1) drops the null at index 0, which would throw ArgumentNullException as a key of
        // Host's level dictionary.
        foreach (var world in Worlds.Skip(1)) Host.Level(world, World);
    }

    public static GameObject Make(string name, Vector3 position = default, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = position;
        return o;
    }

    public static T Gui<T>(string name, Vector3 viewport) where T : GUIElement
    {
        var element = Make(name, viewport).AddComponent<T>();
        // The inset centres an 80 by 40 pixel box on the element's viewport point, reaching 40
        // pixels to either side and 20 above and below, so a click at exactly that point falls
        // inside it.
        element.pixelInset = new Rect(-40, -20, 80, 40);
        return element;
    }

    public static Texture2D Blank() => new Texture2D(32, 32);

    static AudioSource Sound() => Make("Sound").AddComponent<AudioSource>();

    static void Menu()
    {
        var menu = Make("Menu").AddComponent<Menu>();
        menu.Speed = 5;
        string[] links = { "Facebook", "YouTube", "Twitter" };
        for (int i = 0; i < 3; i++)
        {
            // A new three-entry array is made for each link, with index 0 left null. Index 1 holds
            // the link's icon at x 0.05 and index 2 its Link button at x 0.2; the rows step up by
            // 0.2 from height 0.3.
            var buttons = new GUITexture[3];
            buttons[1] = Gui<GUITexture>(links[i], new Vector3(0.05f, 0.3f + 0.2f * i, 0));
            buttons[2] = Gui<GUITexture>(links[i] + "Link", new Vector3(0.2f, 0.3f + 0.2f * i, 0));
            // Writes the array into Menu's public field of the same name. Menu must declare a
            // GUITexture[] field for each of the three names, because GetField returns null
            // otherwise and SetValue would throw NullReferenceException.
            typeof(Menu).GetField(links[i]).SetValue(menu, buttons);
            // The panels fill MoverGuiB at indices 1 to 3, so that array needs at least four
            // entries; each panel starts at x -0.155.
            menu.MoverGuiB[i + 1] = Make("Panel" + (i + 1), new Vector3(-0.155f, 0, 0));
        }
        menu.Close = Gui<GUITexture>("Close", new Vector3(0.95f, 0.95f, 0));
        menu.Mission = Gui<GUITexture>("Mission", Mission);
        menu.Sound = Sound();
    }

    static void SelectPlayer()
    {
        var select = Make("SelectPlayer").AddComponent<SelectPlayer>();
        // Slots 1 to 7 match the hero numbers, so each array written here needs at least eight
        // entries. A hero's name sits 0.1 above its slot and its price 0.1 below.
        for (int n = 1; n <= 7; n++)
        {
            select.Player[n] = Gui<GUITexture>("Player" + n, Slot(n));
            select.PlayerName[n] = Gui<GUITexture>("Name" + n, Slot(n) + new Vector3(0, 0.1f, 0));
            select.PlayerPrice[n] = Gui<GUIText>("Price" + n, Slot(n) - new Vector3(0, 0.1f, 0));
            // Prices grow by 100 per slot: slot 3 reads 300 and slot 7 reads 700.
            select.PlayerPrice[n].text = (100 * n).ToString();
            select.Texturafechado[n] = Blank();
            select.TexturaAberto[n] = Blank();
        }
        select.Sound = Sound();
        var buttons = Make("Buttons").AddComponent<SelectPlayersButtons>();
        buttons.Next = Gui<GUITexture>("Next", Next);
        buttons.Back = Gui<GUITexture>("Back", Back);
        // Both components play through the single AudioSource made for the selection.
        buttons.Sound = select.Sound;
    }

    /// <summary>The planets stand in a row before the camera, "World" in the middle of the screen.</summary>
    static void SelectWorld()
    {
        // The camera is left at the origin with no rotation set and looks toward the row of
        // planets at depth 20.
        Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        var select = Make("SelectWorld").AddComponent<SelectWorld2>();
        // Only entry 1 of MundoAberto is set to 1; entries 2 to 7 keep their default of 0.
        select.MundoAberto[1] = 1;
        for (int n = 1; n <= 7; n++)
        {
            // Planets stand 3 units apart along x: World at x 0, SandWorld at 3 and LavaWorld at
            // 18. Each gets a radius-1 collider so that a tap can hit it.
            var planet = Make(Worlds[n], new Vector3(3 * (n - 1), 0, 20));
            planet.AddComponent<SphereCollider>().radius = 1;
            select.Worlds[n] = planet;
            // Each marker floats 2 units above its planet.
            select.SelecionarPlaneta[n] = Make("Marker" + n, planet.transform.position + Vector3.up * 2);
        }
        select.Play = Gui<GUITexture>("Play", Play);
        select.Back = Gui<GUITexture>("Back", Back);
        select.Sound = Sound();

        var shop = Make("Shop").AddComponent<ComprarWorlds>();
        // The shop starts at world 2, so world 1 gets no entry. Prices are 10 per index: SandWorld
        // costs 20 and LavaWorld 70.
        for (int n = 2; n <= 7; n++)
        {
            shop.Worlds[n] = Gui<GUIText>("Buy" + Worlds[n], Shop(n));
            shop.worldPrice[n] = 10 * n;
        }
        shop.SoundUnlock = Sound();
        // The money counter is built again in World because loading a level clears the whole
        // scene.
        Counter();
    }

    static void Counter()
    {
        var counter = Make("Money").AddComponent<ContadorDeDinheiro>();
        counter.CoinText = Gui<GUIText>("Coins", new Vector3(0.1f, 0.95f, 0));
        counter.RupeText = Gui<GUIText>("Rupes", new Vector3(0.2f, 0.95f, 0));
        counter.DiamontText = Gui<GUIText>("Diamonds", new Vector3(0.3f, 0.95f, 0));
    }

    /// <summary>
    /// A planet of radius 50 at the origin, the hero on its top facing +z, a coin on its way and an
    /// enemy ahead; the camera looks from behind the hero at the point TapTarget, in the middle of
    /// the screen.
    /// </summary>
    public static readonly Vector3 HeroStart = new Vector3(0, 51, 0), CoinAt = new Vector3(0, 50.4f, 7.6f);
    /// <summary>
    /// Every point is measured from the planet's centre. HeroStart is 51 out, one unit above the
    /// surface to fit the hero's radius-1 collider. CoinAt (0, 50.4, 7.6) lies about 50.97 out and
    /// EnemyAt (0, 47.1, 19.5) about 50.98, so both also rest one unit above the surface, further
    /// along +z. TapTarget (0, 47.3, 16.2) lies about 50.00 out, a point on the surface just short
    /// of the enemy.
    /// </summary>
    public static readonly Vector3 EnemyAt = new Vector3(0, 47.1f, 19.5f), TapTarget = new Vector3(0, 47.3f, 16.2f);

    static void World()
    {
        var planet = Make("Planet");
        planet.tag = "World";
        planet.layer = GroundLayer;
        planet.AddComponent<SphereCollider>().radius = 50;

        var camera = Make("Main Camera", new Vector3(0, 70, -15));
        camera.AddComponent<Camera>().tag = "MainCamera";
        // Aiming at TapTarget puts that surface point at the screen centre, so a tap at viewport
        // (0.5, 0.5) points there.
        camera.transform.LookAt(TapTarget, Vector3.up);

        for (int n = 1; n <= 3; n++) Gui<GUITexture>("Skill" + n, Skill(n));

        var spawner = Make("PlayerSpawner", HeroStart).AddComponent<PlayerSpawner>();
        // Players is filled at indices 1 to 7 and index 0 stays null; the spawner instantiates the
        // entry whose index is saved as PlayerSelecionado.
        for (int n = 1; n <= 7; n++) spawner.Players[n] = HeroPrefab(n);

        var coin = Make("Coin", CoinAt);
        coin.tag = "Coin";
        coin.AddComponent<SphereCollider>().radius = 1;
        coin.AddComponent<GetCoin>().efeitopegarmoeda = Host.Prefab("CoinEffect");
        // Only this Instantiate copy joins the level; the prefab it is made from stays outside the
        // scene.
        UnityEngine.Object.Instantiate(EnemyPrefab(), EnemyAt, Quaternion.identity);

        var stamina = Make("Stamina").AddComponent<Folego>();
        stamina.texture = Blank();
        stamina.FogMaterial = new Material();
        stamina.WidthRatio = 0.3f;
        stamina.HeightRatio = 0.05f;
        var head = Make("Head").AddComponent<CharacterHeadLife>();
        head.Head = Gui<GUITexture>("HeadTexture", new Vector3(0.05f, 0.9f, 0));
        for (int n = 1; n <= 7; n++) head.HeadsImage[n] = Blank();
        Counter();
        var combo = Make("Combo").AddComponent<ComboHit>();
        combo.Speed = 5;
        combo.showCombo = 1;
        combo.comboBreakDuration = 3;
        // ComboHitObj is filled at indices 1 to 7, each object starting at x -2.
        for (int n = 1; n <= 7; n++) combo.ComboHitObj[n] = Make("Combo" + n, new Vector3(-2, 0, 0));

        var win = Make("Win").AddComponent<WinChecker>();
        win.win = Make("WinPanel");
        win.tim = 5;
        var loss = Make("Loss").AddComponent<PlayerLossWatcher>();
        loss.lose = Make("LosePanel");
        loss.LoseTimer = 5;
    }

    /// <summary>A hero as its prefab holds it: tagged Player, grouded, its parts as children and its attack an AreaHitPlayer.</summary>
    public static GameObject HeroPrefab(int index)
    {
        // Index 0 holds no type, so index must be 1 to 7, or type.Name throws
        // NullReferenceException.
        Type type = Heroes[index];
        // The type at index 7 is the plain PlayerController, so its prefab takes the name Gio
        // rather than the type's name.
        var prefab = Host.Prefab(index == 7 ? "Gio" : type.Name);
        prefab.tag = "Player";
        prefab.layer = HeroLayer;
        prefab.AddComponent<SphereCollider>().radius = 1;
        prefab.AddComponent<Rigidbody>().useGravity = false;
        prefab.AddComponent<Animation>();
        var hero = prefab.AddComponent(type);
        // Fills every public GameObject field of the hero type, inherited ones included. A name
        // listed in Spawned gets its own prefab with a gravity-free Rigidbody; every other field
        // gets a child of the hero at (0, 0, 2).
        foreach (var field in type.GetFields().Where(f => f.FieldType == typeof(GameObject)))
            field.SetValue(hero, Spawned.Contains(field.Name) ? Spawn(field.Name) : Make(field.Name, new Vector3(0, 0, 2), prefab.transform));
        // Lamina2 was filled by the loop above, so this line must come after it.
        if (hero is Oraf oraf) oraf.Lamina2.AddComponent<LaminaSlash>();
        // This too must follow the loop: atk is listed in Spawned, so the loop first sets a bare
        // prefab there, which the real strike replaces here.
        Set(hero, "atk", Attack());
        Set(hero, "myTransform", prefab.transform);
        Set(hero, "grouded", true);
        Set(hero, "vida", 5);
        // 1 << 12 = 4096, the enemy layer's mask, cast to LayerMask.
        Set(hero, "layer", (LayerMask)(1 << EnemyLayer));
        // Set skips any field a hero lacks, so one list of names serves all seven types; each of
        // these range fields that a type does have becomes 10.
        foreach (var range in new[] { "attackRange", "AttackRange", "AttackRadius", "DetectionRadius" }) Set(hero, range, 10);
        return prefab;
    }

    static void Set(object component, string field, object value)
    {
        // Only public fields are looked up. A missing field or a null value leaves the component
        // unchanged, with no error.
        var f = component.GetType().GetField(field);
        if (f != null && value != null) f.SetValue(component, value);
    }

    static GameObject Spawn(string name)
    {
        var prefab = Host.Prefab(name);
        prefab.AddComponent<Rigidbody>().useGravity = false;
        return prefab;
    }

    /// <summary>The hero's strike: it stuns an enemy in reach, kills it on a later hit, and goes after half a second.</summary>
    public static GameObject Attack()
    {
        // Each call makes a new prefab, so every hero holds its own strike; the mask 4096 limits
        // its hits to EnemyLayer.
        var prefab = Host.Prefab("Strike");
        var area = prefab.AddComponent<AreaHitPlayer>();
        area.attackRadius = 8;
        area.layer = 1 << EnemyLayer;
        area.HitEffect = Host.Prefab("HitEffect");
        prefab.AddComponent<DESTROYobjectsTime>().tempopradestruir = 0.5f;
        return prefab;
    }

    /// <summary>A small hollow that waits for the hero within 30, strikes it from under 10, and drops a coin when it dies.</summary>
    public static GameObject EnemyPrefab()
    {
        var prefab = Host.Prefab("HollowMini1");
        prefab.tag = "Enemy";
        prefab.layer = EnemyLayer;
        prefab.AddComponent<SphereCollider>().radius = 1;
        var body = prefab.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.drag = 10;
        prefab.AddComponent<Animation>();
        var enemy = prefab.AddComponent<Anemy>();
        enemy.moveSpeed = 0;
        enemy.Normal = true;
        enemy.attackRadius = 30;
        enemy.layer = 1 << HeroLayer;
        enemy.mindistanceNormal = 10;
        enemy.MaxdistanceNormal = 25;
        enemy.vida = 1;
        // Each of these four names must be a public GameObject field of Anemy, or GetField returns
        // null and SetValue throws. Each part becomes a child of the enemy at (0, 0, 2).
        foreach (var part in new[] { "confuse", "raiva", "bugMovimento", "atktarget" })
            typeof(Anemy).GetField(part).SetValue(enemy, Make(part, new Vector3(0, 0, 2), prefab.transform));
        enemy.fumaca = Host.Prefab("Smoke");
        enemy.fumaca1 = Host.Prefab("Smoke1");
        // The dropped coin gets the same Coin tag and radius-1 collider as the coin placed in the
        // world.
        var coin = Host.Prefab("Coin");
        coin.tag = "Coin";
        coin.AddComponent<SphereCollider>().radius = 1;
        enemy.EspCoinPrefabs = new[] { coin };
        // atk and atkperto share one strike prefab.
        enemy.atk = enemy.atkperto = EnemyStrike();
        return prefab;
    }

    static GameObject EnemyStrike()
    {
        var prefab = Host.Prefab("EnemyStrike");
        var area = prefab.AddComponent<AreaHitEnemy>();
        area.atkdano = 1;
        // The enemy's strike reaches 6, against the hero strike's 8, and tests only HeroLayer
        // through the mask 512.
        area.attackRadius = 6;
        area.layer = 1 << HeroLayer;
        area.HitEffect = Host.Prefab("HitEffect");
        prefab.AddComponent<DESTROYobjectsTime>().tempopradestruir = 0.5f;
        return prefab;
    }
}
