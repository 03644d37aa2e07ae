/*
 * Checks enemy scripts, the hit areas of strikes and small timed props by building them in a
 * scene, stepping it with Run and Host.Frame, and asserting on their fields, their positions and
 * the number of tagged copies they spawn. Foe builds an enemy by reflection. It fills each public
 * GameObject field with either a prefab tagged by the field's name or a child part, masks it to
 * the heroes' layer, sets its radius fields to 20 and gives it vida 3. Mark supplies the targets
 * it sees. Area builds a strike the same way through dynamic fields, and Count turns spawned
 * copies into numbers the tests compare.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
    /// <summary>What an enemy spawns: prefabs tagged with the field's name, so that their copies can be counted.</summary>
    static readonly string[] Spawns = { "atk", "atkperto", "atk1", "fumaca", "fumaca1", "AttackPrefab", "atkeffect" };

    /// <summary>
    /// Host.Prefab supplies the object and its tag is set to the same name, so every copy made from
    /// it can be counted under that name with Count.
    /// </summary>
    static GameObject Tagged(string name)
    {
        var prefab = Host.Prefab(name);
        prefab.tag = name;
        return prefab;
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so a copy that has been destroyed or
    /// disabled no longer adds to the total.
    /// </summary>
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>A standing target tagged Player on the heroes' layer.</summary>
    static GameObject Mark(Vector3 at, string tag = "Player")
    {
        // The tag defaults to Player but can be any tag a script looks for, such as Aliado or
        // EnemyBig in the tests below.
        var target = Levels.Make("Hero", at);
        target.tag = tag;
        // This matches the mask Foe writes into each enemy's layer field, 1 << HeroLayer.
        target.layer = Levels.HeroLayer;
        // A radius of 1 gives the target a body for overlap and contact queries, as in the coin
        // test.
        target.AddComponent<SphereCollider>().radius = 1;
        return target;
    }

    /// <summary>
    /// An enemy with its parts as children, its spawns as tagged prefabs, seeing the heroes' layer
    /// within 20; made in the scene, or named as a prefab and instantiated.
    /// </summary>
    static dynamic Foe(Type type, Vector3 at, string prefab = null)
    {
        // With a prefab name, the named prefab itself is configured and a copy is instantiated at
        // the end; without one, a new object named after the type is made at the given point.
        var o = prefab == null ? Levels.Make(type.Name, at) : Host.Prefab(prefab);
        o.tag = "Enemy";
        // Enemies sit on the enemy layer, which is the layer the players' strikes in the Area
        // tests are masked to.
        o.layer = Levels.EnemyLayer;
        o.AddComponent<SphereCollider>().radius = 1;
        // Gravity is off so the enemy keeps its height while frames run; the knock-back assertions
        // read velocity from this Rigidbody.
        o.AddComponent<Rigidbody>().useGravity = false;
        o.AddComponent<Animation>();
        // The component type is known only at run time, so its fields are filled below through
        // reflection instead of typed assignments.
        var foe = o.AddComponent(type);
        // A field named in Spawns gets a prefab tagged with that name. Any other GameObject field
        // becomes a child placed 2 units along z from the enemy, which is why the first attack in
        // the cooldown test appears at a distance of 2.
        foreach (var f in type.GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(foe, Spawns.Contains(f.Name) ? Tagged(f.Name) : Levels.Make(f.Name, at + new Vector3(0, 0, 2), o.transform));
        // Only types that declare EspCoinPrefabs get this one-element array of a prefab tagged
        // Coin, so the coins dropped on death can be counted; the stun test expects one.
        type.GetField("EspCoinPrefabs")?.SetValue(foe, new[] { Tagged("Coin") });
        // Unlike the radius fields, these lookups have no null check, so every type passed to Foe
        // must declare public fields named layer and vida.
        type.GetField("layer").SetValue(foe, (LayerMask)(1 << Levels.HeroLayer));
        // Each type names its sensing range differently; whichever of these fields exists is set
        // to 20 and missing ones are skipped. A Mark at z 30 or 40 is then out of reach, as the
        // chase and stun tests use.
        foreach (var radius in new[] { "attackRadius", "DetectionRadius", "AttackRange" }) type.GetField(radius)?.SetValue(foe, 20);
        // Three lets the damage tests count down in steps: 3 to 2 to 1 under an area dealing 1, or
        // 3 to 1 under the default damage of 2.
        type.GetField("vida").SetValue(foe, 3);
        // In the prefab case the test gets the component on the instantiated copy, not on the
        // prefab, so later settings and checks act on the enemy in the scene.
        return prefab == null ? foe : ((GameObject)UnityEngine.Object.Instantiate(o, at, Quaternion.identity)).GetComponent(type);
    }

    [Fact]
    public void AnemyTurnsToThePlayerStopsNearAndWalksOffAfterIt()
    {
        var hero = Mark(new Vector3(0, 0, 6));
        // The hero at z 6 lies between the minimum 5 and the maximum 8 set below, so the enemy
        // should turn toward it and stay put.
        Anemy anemy = Foe(typeof(Anemy), Vector3.zero);
        anemy.Normal = true;
        anemy.mindistanceNormal = 5;
        anemy.MaxdistanceNormal = 8;
        // moveSpeed is zeroed so any later value comes from the script: 10 when chasing and 0 when
        // close.
        anemy.moveSpeed = 0;
        Run(3);
        Assert.True(anemy.irplayer && anemy.raiva.active);
        // A dot product above 0.97 allows at most about 14 degrees between the enemy's facing and
        // +z, where the hero stands.
        Assert.True(Vector3.Dot(anemy.transform.forward, Vector3.forward) > 0.97f);
        Assert.Equal(0, anemy.moveSpeed);

        // z 10 is past the maximum of 8, so the enemy should walk at 10; then a hero 4 ahead,
        // inside the minimum of 5, stops it again.
        hero.transform.position = new Vector3(0, 0, 10);
        Host.Frame(Step);
        Assert.Equal(10, anemy.moveSpeed);
        hero.transform.position = anemy.transform.position + new Vector3(0, 0, 4);
        Host.Frame(Step);
        Assert.Equal(0, anemy.moveSpeed);

        // z 30 is beyond the radius of 20 from Foe: the mark and raiva clear on the first frame,
        // and irplayer clears only on the next.
        hero.transform.position = new Vector3(0, 0, 30);
        Host.Frame(Step);
        Assert.Null(anemy.inimigomarcado);
        Assert.False(anemy.raiva.active);
        Host.Frame(Step);
        Assert.False(anemy.irplayer);
    }

    [Theory]
    [InlineData(typeof(Anemy), true, "atk")]
    [InlineData(typeof(Anemy), false, "atkperto")]
    [InlineData(typeof(EnemyBig), false, "atkperto")]
    public void EnemyAttacksEveryCooldownWithinItsMinDistance(Type type, bool magic, string spawn)
    {
        // The target at z 3 is inside both minimum distances of 5, so the enemy attacks in place;
        // each row pairs a mode with the spawn it is expected to use.
        Mark(new Vector3(0, 0, 3));
        var foe = Foe(type, Vector3.zero);
        // Magico and Normal are set as opposites so only the mode under test is active.
        foe.Magico = magic;
        foe.Normal = !magic;
        foe.mindistanceMagic = foe.mindistanceNormal = 5;
        foe.MaxdistanceMagic = foe.MaxdistanceNormal = 8;
        foe.moveSpeed = 0;
        foe.cooldown = 2;
        // By 1.1 s there is one attack about 2 units from the enemy. At 2.9 s the cooldown of 2
        // still holds the count at one, and by 3.1 s a second attack has spawned.
        Run(1.1f);
        Assert.Equal(1, Count(spawn));
        // The third argument is a precision of 3 decimal places, not a tolerance.
        Assert.Equal(2, Vector3.Distance(foe.transform.position, GameObject.FindGameObjectWithTag(spawn).transform.position), 3);
        Run(1.8f);
        Assert.Equal(1, Count(spawn));
        Run(0.2f);
        Assert.Equal(2, Count(spawn));
    }

    [Theory]
    [InlineData(typeof(Anemy))]
    [InlineData(typeof(EnemyGio))]
    [InlineData(typeof(EnemyBig))]
    public void EnemyStandsStillWhileStunnedAndDiesInSmokeDroppingACoin(Type type)
    {
        // The target at z 40 stays outside the radius of 20, so only the stun and death paths act.
        Mark(new Vector3(0, 0, 40));
        var foe = Foe(type, Vector3.zero);
        // One frame runs before the stun is set, and the position taken after it is the reference
        // for the stand-still check.
        Host.Frame(Step);
        foe.BreakTheDefence = true;
        foe.exposto = 1;
        Vector3 at = foe.transform.position;
        // While BreakTheDefence holds with exposto 1, moveSpeed should be 0 and confuse shown; a
        // second later the flag has cleared and the enemy has not moved.
        Host.Frame(Step);
        Assert.Equal(0, (float)foe.moveSpeed);
        Assert.True(foe.confuse.active);
        Run(1);
        Assert.False(foe.BreakTheDefence);
        Assert.Equal(at, (Vector3)foe.transform.position);

        // A negative vida ends the enemy too. After one frame the component compares equal to
        // null, Unity's sign of a destroyed object, leaving one of each smoke and one coin and no
        // Enemy-tagged object.
        foe.vida = -1;
        Host.Frame(Step);
        Assert.True(foe == null);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Count("fumaca"), Count("fumaca1"), Count("Coin") });
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void EnemyGioStopsWalksDropsItsMarkAndTakesARandomModeAtEachAttack()
    {
        // The hero at z 3 is inside the minimum of 5, so within one 0.04 s step Gio should halt
        // and pick a trocardemodo of 1 or 2.
        var hero = Mark(new Vector3(0, 0, 3));
        EnemyGio gio = Foe(typeof(EnemyGio), Vector3.zero);
        // A radius of 60 keeps the hero in sight when it is moved to z 20 below.
        gio.DetectionRadius = 60;
        gio.mindistanceMagic = gio.mindistanceNormal = 5;
        gio.MaxdistanceMagic = gio.MaxdistanceNormal = 8;
        Run(0.04f);
        Assert.Equal(0, gio.moveSpeed);
        Assert.InRange(gio.trocardemodo, 1, 2);

        // z 20 is past the maximum of 8, so Gio walks at 10; once the radius drops to 20, a hero
        // at z 60 is out of range and the mark clears.
        hero.transform.position = new Vector3(0, 0, 20);
        Host.Frame(Step);
        Assert.Equal(10, gio.moveSpeed);
        gio.DetectionRadius = 20;
        hero.transform.position = new Vector3(0, 0, 60);
        Host.Frame(Step);
        Assert.Null(gio.inimigomarcado);
    }

    [Fact]
    public void EnemyBigShootsThreeTimesAndStrikesCloseWithItsHandTrail()
    {
        // In Magico mode with the target inside the minimum of 5, the first shot comes by 1.04 s
        // and three shots by 1.24 s, one of them at atktarget2.
        Mark(new Vector3(0, 0, 3));
        EnemyBig big = Foe(typeof(EnemyBig), Vector3.zero);
        big.Magico = true;
        big.mindistanceMagic = big.mindistanceNormal = 5;
        big.MaxdistanceMagic = big.MaxdistanceNormal = 8;
        big.moveSpeed = 0;
        Run(1.04f);
        Assert.Equal(1, Count("atk"));
        Run(0.2f);
        Assert.Equal(3, Count("atk"));
        Assert.Contains(GameObject.FindGameObjectsWithTag("atk"), o => o.transform.position == big.atktarget2.transform.position);

        big.Magico = false;
        big.Normal = true;
        // The test does not fix when the close strike starts, so frames run until handtrail shows,
        // capped at 300 so the test ends instead of looping forever.
        for (int frames = 0; frames < 300 && !big.handtrail.active; frames++) Host.Frame(Step);
        Assert.True(big.handtrail.active);
        // One second later the close strike has spawned one atkperto and one atk1, and the hand
        // trail is off again.
        Run(1);
        Assert.Equal(1, Count("atkperto"));
        Assert.Equal(1, Count("atk1"));
        Assert.False(big.handtrail.active);
    }

    [Fact]
    public void EnemyHeadsForItsMarkOrThePlayerAndSteersOffObstacles()
    {
        // The player at x -30 is inside the detection radius of 40, and an Aliado-tagged target at
        // z 5 is inside the maximum of 10.
        var player = Mark(new Vector3(-30, 0, 0));
        var ally = Mark(new Vector3(0, 0, 5), "Aliado");
        Enemy enemy = Foe(typeof(Enemy), Vector3.zero);
        enemy.Normal = true;
        enemy.DetectionRadius = 40;
        enemy.MaxdistanceNormal = 10;
        enemy.moveSpeed = 0;
        // After a first frame the enemy is put back at the origin facing +z, so the next frame's
        // choice is judged from there; the nearer Aliado becomes both mark and destination.
        Host.Frame(Step);
        enemy.transform.rotation = Quaternion.identity;
        enemy.transform.position = Vector3.zero;
        Host.Frame(Step);
        Assert.Same(ally.transform, enemy.inimigomarcado);
        Assert.Equal(ally.transform.position, enemy.destinationPosition);

        // At z 15 the ally is past the maximum of 10, and the destination falls back to the
        // player's position.
        ally.transform.position = new Vector3(0, 0, 15);
        Host.Frame(Step);
        Assert.Equal(player.transform.position, enemy.destinationPosition);

        // A wall of radius 3 tagged Obstacles sits at z 8, between the enemy and the ally, which
        // is put back at z 5. irtorre stays false, and within half a second the enemy turns until
        // its forward z is below 0.9, about 26 degrees off +z.
        var wall = Levels.Make("Wall", new Vector3(0, 1, 8));
        wall.tag = "Obstacles";
        wall.AddComponent<SphereCollider>().radius = 3;
        enemy.transform.position = Vector3.zero;
        enemy.transform.rotation = Quaternion.identity;
        ally.transform.position = new Vector3(0, 0, 5);
        Host.Frame(Step);
        Assert.False(enemy.irtorre);
        Run(0.5f);
        Assert.True(enemy.transform.forward.z < 0.9f);

        // A vida of exactly 0 also destroys the enemy within one frame.
        enemy.vida = 0;
        Host.Frame(Step);
        Assert.True(enemy == null);
    }

    /// <summary>An area of a strike, on the heroes' layer, centred on the hero.</summary>
    static T Area<T>(Vector3 at, int layers) where T : MonoBehaviour
    {
        // The fields are set through dynamic, so T must declare atkdano, attackRadius, timedur,
        // layer and HitEffect; the tests trace from damage 2, radius 3 and a time of 0.1 s.
        var area = Add<T>("Area", at);
        dynamic d = area;
        d.atkdano = 2;
        d.attackRadius = 3;
        d.timedur = 0.1f;
        d.layer = (LayerMask)layers;
        d.HitEffect = Tagged("HitEffect");
        return area;
    }

    [Theory]
    [MemberData(nameof(EveryHero))]
    public void AreaHitEnemyHurtsTheHeroCloneOnceAfterItsTime(int chosen)
    {
        var hero = Hero(chosen);
        GameObject body = hero.gameObject;
        var area = Area<AreaHitEnemy>(body.transform.position, 1 << Levels.HeroLayer);
        // At 0.1 s the hero still has 5. By 0.14 s a single hit of 2 has taken it to 3, set
        // BreakTheDefence, spawned one HitEffect and destroyed the area.
        Run(0.1f);
        Assert.Equal(5, (int)hero.vida);
        Run(0.04f);
        Assert.Equal(3, (int)hero.vida);
        Assert.True(hero.BreakTheDefence);
        Assert.Equal(1, Count("HitEffect"));
        Assert.True(area == null);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(6)]
    public void AreaHitEnemySparesAnInvulnerableHeroAndIsSpent(int chosen)
    {
        var hero = Hero(chosen);
        GameObject body = hero.gameObject;
        hero.invensivel = true;
        var area = Area<AreaHitEnemy>(body.transform.position, 1 << Levels.HeroLayer);
        // Heroes 3 and 6 with invensivel set take no damage and get no HitEffect, yet the area is
        // still gone after 0.2 s.
        Run(0.2f);
        Assert.Equal(5, (int)hero.vida);
        Assert.Equal(0, Count("HitEffect"));
        Assert.True(area == null);
    }

    [Fact]
    public void AreaHitBombHurtsAndKnocksBackTheBodyItHits()
    {
        Oraf oraf = Hero(2);
        // The World object is turned 90 degrees about y before the strike, and the mask includes
        // the ground layer as well as the heroes'.
        GameObject.FindGameObjectWithTag("World").transform.rotation = Quaternion.Euler(0, 90, 0);
        var area = Area<AreaHitBomb>(oraf.transform.position, 1 << Levels.HeroLayer | 1 << Levels.GroundLayer);
        Run(0.1f);
        // The bomb area takes vida from 5 to 3 and pushes the body backward at 5, but leaves
        // BreakTheDefence unset, unlike AreaHitEnemy.
        Assert.Equal(3, oraf.vida);
        Assert.Equal(oraf.transform.forward * -5, oraf.rigidbody.velocity);
        Assert.False(oraf.BreakTheDefence);
        Assert.True(area == null);
    }

    [Fact]
    public void AreaHitPlayerStunsAnEnemyThenKillsItOnceExposedEnough()
    {
        Mark(new Vector3(0, 0, 40));
        Anemy anemy = Foe(typeof(Anemy), Vector3.zero);
        anemy.moveSpeed = 0;
        // ComboHit starts at 2 so the kill can be seen raising it to 3.
        PlayerPrefs.SetInt("ComboHit", 2);
        var strike = Area<AreaHitPlayer>(Vector3.zero, 1 << Levels.EnemyLayer);
        // timedur 0 makes each strike act on the very next frame.
        strike.timedur = 0;
        // The first strike stuns the enemy and throws it back at 10, and its own attackRadius
        // drops to 0. The velocity is then cleared and the strike removed, so the next strike
        // starts from rest.
        Host.Frame(Step);
        Assert.True(anemy.BreakTheDefence);
        Assert.Equal(anemy.transform.forward * -10, anemy.rigidbody.velocity);
        Assert.Equal(0, strike.attackRadius);
        anemy.rigidbody.velocity = Vector3.zero;
        UnityEngine.Object.Destroy(strike.gameObject);

        // Half a second later a strike on the enemy leaves vida at 3. After 0.6 s more a third
        // strike brings it to 0 and adds one to ComboHit, and the next frame removes the enemy.
        Run(0.5f);
        strike = Area<AreaHitPlayer>(anemy.transform.position, 1 << Levels.EnemyLayer);
        strike.timedur = 0;
        Host.Frame(Step);
        Assert.Equal(3, anemy.vida);
        UnityEngine.Object.Destroy(strike.gameObject);
        Run(0.6f);
        Area<AreaHitPlayer>(anemy.transform.position, 1 << Levels.EnemyLayer).timedur = 0;
        Host.Frame(Step);
        Assert.Equal(0, anemy.vida);
        Assert.Equal(3, PlayerPrefs.GetInt("ComboHit"));
        Host.Frame(Step);
        Assert.True(anemy == null);
    }

    [Theory]
    [InlineData(typeof(Anemy), "HollowMini1")]
    [InlineData(typeof(Anemy), "HollowMini3")]
    [InlineData(typeof(EnemyBig), "HollowBig1")]
    [InlineData(typeof(EnemyBig), "HollowBig2")]
    [InlineData(typeof(EnemyGio), "EnemyGio")]
    public void AreaHitPlayer1HurtsEachNamedEnemyOncePerItsTime(Type type, string prefab)
    {
        // Each row names a prefab, so Foe instantiates a copy. The target stays out of range, and
        // moveSpeed 0 keeps the enemy under the area at the origin.
        Mark(new Vector3(0, 0, 40));
        var foe = Foe(type, Vector3.zero, prefab);
        foe.moveSpeed = 0;
        var area = Area<AreaHitPlayer1>(Vector3.zero, 1 << Levels.EnemyLayer);
        // With damage 1 from vida 3, vida is 2 after 0.12 s and still 2 at 0.22 s; the second hit
        // lands by 0.24 s, leaving 1.
        area.atkdano = 1;
        Run(0.12f);
        Assert.Equal(2, (int)foe.vida);
        Run(0.1f);
        Assert.Equal(2, (int)foe.vida);
        Run(0.02f);
        Assert.Equal(1, (int)foe.vida);

        // Setting destruir lets the area finish: within 0.14 s the area and the enemy, which had
        // vida 1 left, are both destroyed.
        area.destruir = true;
        Run(0.14f);
        Assert.True(area == null);
        Assert.True(foe == null);
    }

    [Fact]
    public void AreaHitPlayer1WearsDownThePortalUntilItGoes()
    {
        var portal = Add<PortalDimensional>("PortalDimensional");
        // The collider on the enemy layer lets the area at z 2 with radius 3 reach the portal.
        // Damage 2 takes vida from 3 to 1 by 0.12 s, and a second hit removes the portal by 0.26
        // s.
        portal.gameObject.AddComponent<SphereCollider>();
        portal.gameObject.layer = Levels.EnemyLayer;
        portal.vida = 3;
        var area = Area<AreaHitPlayer1>(new Vector3(0, 0, 2), 1 << Levels.EnemyLayer);
        Run(0.12f);
        Assert.Equal(1, portal.vida);
        Assert.Equal(1, Count("HitEffect"));
        Run(0.14f);
        Assert.True(portal == null);
    }

    [Fact]
    public void ShawSkillareaSpinsGrowsItsAreaAndEasesToItsScale()
    {
        // The area sits beside the skill so the skill can drive its attackRadius: 2 after one
        // frame and 4 after about a second. Meanwhile the object turns 90 degrees and eases its
        // scale to within 0.05 of newScale.
        var skill = Add<ShawSkillarea>();
        var area = skill.gameObject.AddComponent<AreaHitPlayer1>();
        skill.yrot = 90;
        skill.speed = 5;
        skill.newScale = new Vector3(3, 3, 3);
        Host.Frame(Step);
        Assert.Equal(2, area.attackRadius);
        Run(0.98f);
        Assert.Equal(4, area.attackRadius);
        Assert.Equal(90, Angle(Quaternion.identity, skill.transform.rotation), 0);
        Assert.True(Vector3.Distance(skill.newScale, skill.transform.localScale) < 0.05f);
        // After another 1.1 s the rotation no longer changes over the following 0.5 s.
        Run(1.1f);
        var rotation = skill.transform.rotation;
        Run(0.5f);
        Assert.Equal(rotation, skill.transform.rotation);
    }

    [Fact]
    public void EspiritoEspecialShootsAnEnemyInRangeEveryCooldownAndDies()
    {
        Mark(new Vector3(0, 0, 40));
        // The spirit is built like an enemy at z 50, then its mask is switched to the enemy layer.
        var spirit = (EspiritoEspecial)Foe(typeof(EspiritoEspecial), new Vector3(0, 0, 50));
        spirit.layer = 1 << Levels.EnemyLayer;
        spirit.cooldown = 2;
        // The Enemy-tagged target at z 45 is 5 away. Within a frame plus 0.04 s one AttackPrefab
        // appears at atktarget with one atkeffect, and 2 s later a second shot follows the
        // cooldown of 2.
        Add<SphereCollider>("Target", new Vector3(0, 0, 45)).tag = "Enemy";
        Host.Frame(Step);
        Run(0.04f);
        Assert.Equal(1, Count("AttackPrefab"));
        Assert.Equal(1, Count("atkeffect"));
        Assert.Equal(spirit.atktarget.transform.position, GameObject.FindGameObjectWithTag("AttackPrefab").transform.position);
        Run(2);
        Assert.Equal(2, Count("AttackPrefab"));
        spirit.vida = -1;
        Host.Frame(Step);
        Assert.True(spirit == null);
    }

    [Fact]
    public void OvoMalignoHatchesItsEnemyAfterItsDelay()
    {
        // The hatchling is expected at the egg's own point (1, 2, 3). There is none at 0.9 s; by
        // 1.1 s there is one, with one Hatch effect, and the egg is destroyed.
        var egg = Add<OvoMaligno>("Egg", new Vector3(1, 2, 3));
        egg.Delay = 1;
        egg.inimigo = Tagged("Hatchling");
        egg.effect = Tagged("Hatch");
        Run(0.9f);
        Assert.Equal(0, Count("Hatchling"));
        Run(0.2f);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.FindGameObjectWithTag("Hatchling").transform.position);
        Assert.Equal(1, Count("Hatch"));
        Assert.True(egg == null);
    }

    [Fact]
    public void BombCountsDownInWholeSecondsAndExplodes()
    {
        // The TextMesh shows 2 at 0.5 s and 0 at 1.8 s, with nothing exploded yet. By 2.02 s there
        // is one Explosion and one Blast, and the bomb is gone.
        var bomb = Add<Bomb>();
        bomb.timerBomb = bomb.gameObject.AddComponent<TextMesh>();
        bomb.MaxTimerB = 2;
        bomb.ExplodeEffect = Tagged("Explosion");
        bomb.Hit = Tagged("Blast");
        Run(0.5f);
        Assert.Equal("2", bomb.timerBomb.text);
        Run(1.3f);
        Assert.Equal("0", bomb.timerBomb.text);
        Assert.Equal(0, Count("Blast"));
        Run(0.22f);
        Assert.Equal(1, Count("Explosion"));
        Assert.Equal(1, Count("Blast"));
        Assert.True(bomb == null);
    }

    [Fact]
    public void GetCoinShowsItsEffectWhenThePlayerTouchesIt()
    {
        // A default SphereCollider has radius 0.5 and the hero's has 1. Moving at 50 for 0.04 s
        // covers 2 of the 3 units between them, so the colliders overlap and one Sparkle spawns.
        var coin = Add<GetCoin>("Coin", new Vector3(0, 0, 3));
        coin.gameObject.AddComponent<SphereCollider>();
        coin.efeitopegarmoeda = Tagged("Sparkle");
        var hero = Mark(Vector3.zero);
        var body = hero.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = new Vector3(0, 0, 50);
        Run(0.04f);
        Assert.Equal(1, Count("Sparkle"));
    }

    [Fact]
    public void DestroyObjectsTimeRemovesItsObjectAfterItsTime()
    {
        // The object survives 0.46 s of a 0.5 s timer and is gone by 0.52 s.
        var timed = Add<DESTROYobjectsTime>();
        timed.tempopradestruir = 0.5f;
        Run(0.46f);
        Assert.True(timed != null);
        Run(0.06f);
        Assert.True(timed == null);
    }

    [Fact]
    public void LaminaSlashSpinsForASecondAndSnapsBack()
    {
        var blade = Add<LaminaSlash>();
        // From yaw 10 with yrot 90, half a second reaches yaw 55, that is 10 plus half of 90. Once
        // the second ends, ativarcorte is off and the rotation is back at yaw 10.
        blade.transform.rotation = Quaternion.Euler(0, 10, 0);
        blade.yrot = 90;
        Run(0.5f);
        Assert.Equal(55, blade.transform.rotation.eulerAngles.y, 0);
        Run(0.56f);
        Assert.False(blade.ativarcorte);
        Assert.Equal(Quaternion.Euler(0, 10, 0), blade.transform.rotation);
    }

    [Fact]
    public void LinerendermoveDrawsTheLaserOutToItsDestination()
    {
        // An object named LaserOrigin at (0, 1, 0) is where the line is expected to start.
        Levels.Make("LaserOrigin", new Vector3(0, 1, 0));
        var laser = Add<Linerendermove>();
        var line = laser.gameObject.AddComponent<LineRenderer>();
        laser.destination = Levels.Make("Target", new Vector3(0, 1, 10)).transform;
        laser.start = 0.2f;
        laser.end = 0.1f;
        // After 0.6 s the end point lies between z 4.5 and 5.5, about half of the 10 units; by 1.4
        // s it reaches the destination exactly.
        Run(0.6f);
        Assert.Equal(new Vector3(0, 1, 0), line.GetPosition(0));
        Assert.Equal(0.2f, line.startWidth);
        Assert.InRange(line.GetPosition(1).z, 4.5f, 5.5f);
        Run(0.8f);
        Assert.Equal(new Vector3(0, 1, 10), line.GetPosition(1));
    }

    [Fact]
    public void PatrulhaPicksPointsNearItsPostThenWalksThereFacingIt()
    {
        // With mover set, 0.2 s only picks a dest within -10 to 9 on x and z; the guard itself
        // stays at x 3.
        var guard = Add<Patrulha>("Guard", new Vector3(3, 0, 0));
        guard.pat = Levels.Make("Post").transform;
        guard.mover = true;
        guard.looktopoint = true;
        guard.fade = 5;
        Run(0.2f);
        Assert.InRange(guard.dest.x, -10, 9);
        Assert.InRange(guard.dest.z, -10, 9);
        Assert.Equal(new Vector3(3, 0, 0), guard.transform.position);

        // With mover off and dest 10 along z, one frame moves the guard 0.1. After 3 s it waits
        // 0.9 to 1 short of dest, facing the origin, opposite its position vector.
        guard.mover = false;
        guard.dest = new Vector3(3, 0, 10);
        Host.Frame(Step);
        Assert.Equal(new Vector3(3, 0, 0.1f), guard.transform.position);
        Run(3);
        Assert.InRange(Vector3.Distance(guard.dest, guard.transform.position), 0.9f, 1);
        Assert.True(Vector3.Dot(guard.transform.forward, guard.transform.position.normalized) < -0.95f);
    }

    [Fact]
    public void WinCheckerWinsOnceTheEnemiesAreGone()
    {
        // The target tagged EnemyBig keeps the checker from winning while it exists.
        var enemy = Mark(new Vector3(0, 0, 9), "EnemyBig");
        var checker = Add<WinChecker>();
        checker.win = Levels.Make("WinPanel");
        checker.tim = 1;
        Run(2);
        Assert.False(checker.win.active);
        // Once the target is destroyed, the win panel shows within 0.1 s. SelectPlayer is still
        // not loaded 2.8 s later but is loaded 0.2 s after that.
        UnityEngine.Object.Destroy(enemy);
        Run(0.1f);
        Assert.True(checker.win.active);
        Run(2.8f);
        Assert.Null(Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("SelectPlayer", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerLossWatcherLosesOnceThePlayerIsGone()
    {
        var hero = Mark(Vector3.zero);
        var watcher = Add<PlayerLossWatcher>();
        watcher.lose = Levels.Make("LosePanel");
        watcher.LoseTimer = 1;
        Run(2);
        Assert.False(watcher.lose.active);
        // The lose panel shows 0.1 s after the hero is destroyed, and within 3 s more SelectPlayer
        // is loaded.
        UnityEngine.Object.Destroy(hero);
        Run(0.1f);
        Assert.True(watcher.lose.active);
        Run(3);
        Assert.Equal("SelectPlayer", Application.loadedLevelName);
    }
}
