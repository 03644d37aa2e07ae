/*
 * Drives the heroes and the simpler movement scripts through simulated presses, clicks and axes,
 * stepping time with Run and Host.Frame. The tests then check speeds, destinations, facings,
 * folego, pickups and spawned clones. Fire holds a skill button for 30 presses before letting go,
 * which arms the aim, while the drop test holds it for only 10. Stage builds a World-tagged planet
 * and a main camera aimed at TapTarget, and the other movement tests aim their own cameras the
 * same way before clicking Center.
 */
using UnityEngine;
using Xunit;

public class HeroTests : Scene
{
    /// <summary>
    /// The screen point the walking tests tap; each test aims its camera so that the ray through
    /// this point meets the expected target.
    /// </summary>
    static readonly Vector3 Center = new Vector3(640, 360, 0);

    /// <summary>Presses a skill button, holds it past the half second that starts the aim, and lets go.</summary>
    static void Fire(int skill)
    {
        // Levels.Skill picks the button for the skill number and Levels.Screen gives its screen
        // point; the fire test shows 30 presses turn ModoDeMira on.
        var button = Levels.Screen(Levels.Skill(skill));
        for (int i = 0; i < 30; i++) Press(button);
        Press(button, false);
    }

    [Theory]
    [MemberData(nameof(EveryHero))]
    public void HeroWalksToATappedPointOnceTheGuiLockEnds(int chosen)
    {
        // The chosen number picks the clone name from the list, 1 for Zero, and exactly one
        // Player-tagged object must exist.
        var hero = Hero(chosen, "IceWorld");
        Transform body = hero.transform;
        Assert.Equal(body.gameObject, Assert.Single(GameObject.FindGameObjectsWithTag("Player")));
        Assert.Equal(new[] { "Zero", "Oraf", "Chloe", "Kura", "Koga", "Shaw", "Gio" }[chosen - 1] + "(Clone)", body.name);
        // A press held through the first 2.5 s and then released moves nothing, so the hero is
        // still at HeroStart.
        Press(Center);
        Run(2.5f);
        Press(Center, false);
        Assert.Equal(Levels.HeroStart, body.position);

        // Half a second later a tap walks at 15 toward TapTarget; a dot product above 0.99 times
        // the distance allows about 8 degrees off that line.
        Run(0.5f);
        Press(Center);
        Press(Center, false);
        Assert.Equal(15f, (float)hero.moveSpeed);
        Assert.True(Vector3.Distance(Levels.TapTarget, hero.destinationPosition) < 0.01f);
        Assert.True(Vector3.Dot(body.forward, Levels.TapTarget - Levels.HeroStart) > 0.99f * Vector3.Distance(Levels.TapTarget, Levels.HeroStart));
        // 0.4 s at 15 is about 6 units, asserted as 6.2 to 7.1 from the start. One more second
        // stops the hero 2.7 to 3 short of TapTarget with moveSpeed 0.
        Run(0.4f);
        Assert.InRange(Vector3.Distance(Levels.HeroStart, body.position), 6.2f, 7.1f);
        Run(1);
        Assert.InRange(Vector3.Distance(Levels.TapTarget, body.position), 2.7f, 3);
        Assert.Equal(0f, (float)hero.moveSpeed);
    }

    [Fact]
    public void HeroAttacksAnEnemyOnItsLayersEverySecondWhileInRange()
    {
        Zero zero = Hero(1);
        // Zero's atk is replaced by a prefab tagged Respawn so each swing can be counted.
        var swing = Host.Prefab("Swing");
        swing.tag = "Respawn";
        zero.atk = swing;
        var enemy = GameObject.FindGameObjectWithTag("Enemy");
        enemy.transform.position = Levels.HeroStart + new Vector3(0, 0, 8);
        // On layer 0 the enemy 8 ahead is ignored for half a second. Once on the enemy layer, it
        // is struck within 0.04 s at atktarget, and again only about a second later: one swing
        // after 0.9 s more, two by 1.1 s.
        enemy.layer = 0;
        Run(0.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Respawn"));

        enemy.layer = Levels.EnemyLayer;
        Run(0.04f);
        var first = Assert.Single(GameObject.FindGameObjectsWithTag("Respawn"));
        Assert.Equal(zero.atktarget.transform.position, first.transform.position);
        Run(0.9f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Respawn"));
        Run(0.2f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Respawn").Length);
    }

    [Theory]
    [InlineData(1, 60, "Slashobj")]
    [InlineData(2, 80, "SalshAfterRun")]
    [InlineData(3, 100, "Sekishik")]
    public void HeroFiresASkillAtFullStaminaAndRefillsIt(int skill, float cost, string spawned)
    {
        Zero zero = Hero(1);
        // folego starts at 99.9 and Skill1 at full opacity. Letting go spends the row's cost, e.g.
        // 99.9 - 60 = 39.9 for skill 1, and dims that button to 0.1.
        Assert.Equal(99.9f, zero.folego);
        Assert.Equal(1, zero.Skill1.color.a);
        var button = Levels.Screen(Levels.Skill(skill));
        for (int i = 0; i < 30; i++) Press(button);
        Assert.True(zero.ModoDeMira);
        Press(button, false);
        Assert.Equal(99.9f - cost, zero.folego, 3);
        Assert.False(zero.ModoDeMira);
        Assert.Equal(0.1f, GameObject.Find("Skill" + skill).guiTexture.color.a);
        // After 1.1 s the skill's clone exists and folego has gained 5.5, that is 5 per second:
        // 39.9 becomes 45.4 for skill 1.
        Run(1.1f);
        Assert.NotNull(GameObject.Find(spawned + "(Clone)"));
        Assert.Equal(99.9f - cost + 5.5f, zero.folego, 2);

        // In every row folego is now below skill 1's cost of 60 (45.4, 25.4 or 5.4), and a second
        // Fire(1) is expected to leave Skill1b off and Skill3 dim.
        Fire(1);
        Assert.False(zero.Skill1b);
        Assert.Equal(0.1f, zero.Skill3.color.a);
    }

    /// <summary>A skill button let go before the half second arms nothing: the next tap walks and spends no stamina.</summary>
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    public void HeroDropsASkillLetGoBeforeTheAim(int chosen)
    {
        var hero = Hero(chosen);
        var button = Levels.Screen(Levels.Skill(1));
        // Ten presses are a third of Fire's 30, so letting go leaves ModoDeMira off; the following
        // click walks at 15 and folego stays at 99.9.
        for (int i = 0; i < 10; i++) Press(button);
        Press(button, false);
        Run(1);
        Assert.False(hero.ModoDeMira);
        Click(Center);
        Assert.Equal(15f, (float)hero.moveSpeed);
        Assert.Equal(99.9f, (float)hero.folego);
    }

    /// <summary>After a dash the hero's layer 9 still passes through layer 8, as Start set them: a coin on layer 8 stays.</summary>
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    public void HeroDashLeavesLayerEightIgnored(int chosen)
    {
        var hero = Hero(chosen);
        Fire(2);
        Run(3.5f);
        // After the dash has had 3.5 s, a coin on layer 8 is put 1.5 ahead of the hero. It must
        // still exist after a frame, whereas a default-layer coin in the pickup test is taken and
        // destroyed.
        var coin = Levels.Make("Coin", (Vector3)hero.transform.position + new Vector3(0, 0, 1.5f));
        coin.tag = "Coin";
        coin.layer = 8;
        coin.AddComponent<SphereCollider>();
        Host.Frame(Step);
        Assert.False(coin == null);
    }

    [Theory]
    [InlineData("Coin", "Dinheiro")]
    [InlineData("Rupe", "DinheiroRupe")]
    [InlineData("Diamont", "DinheiroDiamont")]
    public void HeroPicksUpMoneyAndSavesItAtOnce(string tag, string key)
    {
        // The saved count is 4 before the hero is made; touching the pickup must raise it to 5 in
        // PlayerPrefs at once and destroy the pickup.
        PlayerPrefs.SetInt(key, 4);
        Zero zero = Hero(1);
        var pickup = Levels.Make(tag, zero.transform.position + new Vector3(0, 0, 1.5f));
        pickup.tag = tag;
        pickup.AddComponent<SphereCollider>();
        Host.Frame(Step);
        Assert.Equal(5, PlayerPrefs.GetInt(key));
        Assert.True(pickup == null);
    }

    [Fact]
    public void HeroShowsTheHitCapsAndSavesItsHealthAndDiesAtZero()
    {
        Zero zero = Hero(1);
        // A vida of 99 is cut to 5 within one 0.04 s step, and 5 is written to VIDA.
        zero.vida = 99;
        Run(0.04f);
        Assert.Equal(5, zero.vida);
        Assert.Equal(5, PlayerPrefs.GetInt("VIDA"));

        // MenosVida spawns a TomarDano clone at once; ComicHitEffect shows on the next frame and
        // is hidden again 1.52 s later.
        zero.MenosVida();
        Assert.NotNull(GameObject.Find("TomarDano(Clone)"));
        Host.Frame(Step);
        Assert.True(zero.ComicHitEffect.active);
        Run(1.52f);
        Assert.False(zero.ComicHitEffect.active);

        // A negative vida destroys the hero within one frame, leaving no Player-tagged object.
        zero.vida = -2;
        Host.Frame(Step);
        Assert.True(zero == null);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void OrafSpinsItsBladeThroughLaminaSlash()
    {
        Oraf oraf = Hero(2);
        // Lamina2 shows with ativarcorte on 1.1 s after the dash skill, and is hidden one second
        // later.
        var blade = (LaminaSlash)oraf.Lamina2.GetComponent(typeof(LaminaSlash));
        Assert.False(oraf.Lamina2.active);
        Fire(2);
        Run(1.1f);
        Assert.True(oraf.Lamina2.active && blade.ativarcorte);
        Run(1);
        Assert.False(oraf.Lamina2.active);
    }

    /// <summary>Chloe's dash shields her from a second after it for eight; Shaw's SekiShi shields him at once for eight.</summary>
    [Theory]
    [InlineData(3, 2, 1)]
    [InlineData(6, 3, 0)]
    public void ChloeAndShawAreInvulnerableForTheirSkillsTime(int chosen, int skill, float delay)
    {
        var hero = Hero(chosen);
        Fire(skill);
        // Chloe's shield must be off 0.1 s before her delay and on 0.1 s after it. For both heroes
        // it still holds 7.7 s after that check and is gone 0.4 s later.
        if (delay > 0)
        {
            Run(delay - 0.1f);
            Assert.False(hero.invensivel);
            Run(0.2f);
        }
        Assert.True(hero.invensivel);
        Run(7.7f);
        Assert.True(hero.invensivel);
        Run(0.4f);
        Assert.False(hero.invensivel);
    }

    [Fact]
    public void KogaWalksFasterForFiveSecondsOfSekiShi()
    {
        Koga koga = Hero(5);
        // With the enemy at y -200, far from the hero, SekiShi sets skill2A after 3 s and a tap
        // walks at 25; five seconds later a tap walks at 15.
        GameObject.FindGameObjectWithTag("Enemy").transform.position = new Vector3(0, -200, 0);
        Run(3);
        Fire(3);
        Assert.True(koga.skill2A);
        Press(Center);
        Assert.Equal(25, koga.moveSpeed);
        Run(5);
        Press(Center);
        Assert.Equal(15, koga.moveSpeed);
    }

    [Fact]
    public void KuraDashesForwardAndStops()
    {
        Kura kura = Hero(4);
        Fire(2);
        // 1.1 s after the dash skill the body moves at 15 along its forward; 2 s later its
        // velocity is zero.
        Run(1.1f);
        Assert.Equal(kura.transform.forward * 15, kura.rigidbody.velocity);
        Run(2);
        Assert.Equal(Vector3.zero, kura.rigidbody.velocity);
    }

    /// <summary>A planet tagged World and a main camera looking at TapTarget, as in the world levels.</summary>
    static Transform Stage()
    {
        // A planet collider of radius 50 gives the ray from the camera at height 70 something to
        // hit.
        var planet = Levels.Make("Planet");
        planet.tag = "World";
        planet.AddComponent<SphereCollider>().radius = 50;
        var camera = Add<Camera>("Camera", new Vector3(0, 70, -15));
        camera.tag = "MainCamera";
        // Aiming the camera at TapTarget puts that point on the ray through Center, so a tap there
        // yields TapTarget as the destination.
        camera.transform.LookAt(Levels.TapTarget, Vector3.up);
        return planet.transform;
    }

    [Fact]
    public void StarNaviWalksToATapAtItsOwnSpeedWithItsClips()
    {
        Stage();
        var star = Add<StarNavi>("Star", Levels.HeroStart);
        star.gameObject.AddComponent<Animation>();
        star.myTransform = star.transform;
        star.grouded = true;
        star.vida = 1;
        // After 3.1 s StarParada plays. A tap then walks at 35 with StarAndando, and a second
        // later the star stops 2.2 to 3 short with moveSpeed 0, going back to StarParada on the
        // next frame.
        Run(3.1f);
        Assert.True(star.animation.IsPlaying("StarParada"));
        Press(Center);
        Press(Center, false);
        Assert.Equal(35, star.moveSpeed);
        Assert.True(star.animation.IsPlaying("StarAndando"));
        Run(1);
        Assert.InRange(Vector3.Distance(Levels.TapTarget, star.transform.position), 2.2f, 3);
        Assert.Equal(0, star.moveSpeed);
        Host.Frame(Step);
        Assert.True(star.animation.IsPlaying("StarParada"));
    }

    [Fact]
    public void MoveWalksOnlyToHitsWithinTwentyOfItsCamera()
    {
        Stage();
        var mover = Add<Move>("Mover", Levels.HeroStart);
        mover.gameObject.AddComponent<Animation>();
        mover.myTransform = mover.transform;
        mover.grouded = true;
        mover.vida = 1;
        mover.cam = Camera.main;
        // Through the main camera at height 70, the press leaves destinationPosition at zero. A
        // second camera at height 60, also aimed at TapTarget, makes the click set it, and the
        // mover stops 2.7 to 3 short within 2 s.
        Press(Center);
        Assert.Equal(Vector3.zero, mover.destinationPosition);

        mover.cam = Add<Camera>("Near", new Vector3(0, 60, 5));
        mover.cam.transform.LookAt(Levels.TapTarget, Vector3.up);
        // The earlier press is released first so the click that follows is a fresh tap.
        Press(Center, false);
        Click(Center);
        Assert.True(Vector3.Distance(Levels.TapTarget, mover.destinationPosition) < 0.01f);
        Run(2);
        Assert.InRange(Vector3.Distance(Levels.TapTarget, mover.transform.position), 2.7f, 3);
    }

    [Fact]
    public void PlanetPlayerControllerTurnsToTheTappedGroundPointAndWalksThere()
    {
        var camera = Add<Camera>("Camera", new Vector3(0, 10, 30));
        var walker = Add<PlanetPlayerController>("Walker", new Vector3(0, 1, 0));
        walker.myTransform = walker.transform;
        walker.planet = Levels.Make("Planet", new Vector3(0, -50, 0)).transform;
        walker.cam = camera;
        walker.grouded = true;
        walker.vida = 1;
        foreach (var point in new[] { new Vector3(10, 1, 20), new Vector3(-15, 1, 5) })
        {
            // For each point, the camera is aimed at it and clicked: the walker heads there at 15,
            // faces it within 1 degree, and after 3 s stands 2.7 to 3 short.
            camera.transform.LookAt(point, Vector3.up);
            Click(Center);
            Assert.Equal(15, walker.moveSpeed);
            Assert.True(Vector3.Distance(point, walker.destinationPosition) < 0.01f);
            Assert.InRange(Angle(walker.transform.forward, point - walker.transform.position), 0, 1);
            Run(3);
            Assert.Equal(0, walker.moveSpeed);
            Assert.InRange(Vector3.Distance(point, walker.transform.position), 2.7f, 3);
        }

        // Aimed at a point 20 up, the click changes neither the destination nor the facing left by
        // the last walk.
        camera.transform.LookAt(new Vector3(0, 20, 0), Vector3.up);
        var (destination, facing) = (walker.destinationPosition, walker.transform.rotation);
        Click(Center);
        Assert.Equal(destination, walker.destinationPosition);
        Assert.Equal(facing, walker.transform.rotation);
    }

    [Fact]
    public void PlanetPlayerMoverTurnsToTheClickOnItsPlaneAndWalksThere()
    {
        var planet = Levels.Make("Planet", new Vector3(0, -50, 0));
        var camera = Add<Camera>("Camera", new Vector3(0, 10, -10));
        camera.tag = "MainCamera";
        // With the walker at the origin, the clicked point (10, 0, 10) lies 45 degrees from +z
        // toward +x, so its rotation should be yaw 45 within half a degree.
        camera.transform.LookAt(new Vector3(10, 0, 10), Vector3.up);
        var walker = Add<PlanetPlayerMover>();
        walker.myTransform = walker.transform;
        walker.planet = planet.transform;
        walker.grouded = true;
        walker.vida = 1;
        Click(Center);
        Assert.True(Vector3.Distance(new Vector3(10, 0, 10), walker.destinationPosition) < 0.01f);
        Assert.InRange(Angle(Quaternion.Euler(0, 45, 0), walker.transform.rotation), 0, 0.5f);
        Run(2);
        Assert.Equal(0, walker.moveSpeed);
        Assert.InRange(Vector3.Distance(walker.destinationPosition, walker.transform.position), 2.7f, 3);
    }

    [Fact]
    public void PlayerFollowsItsTargetUntilNearIt()
    {
        var follower = Add<player>();
        follower.myTransform = follower.transform;
        follower.movetarget = Levels.Make("Target", new Vector3(0, 0, 20));
        // One frame moves the follower 0.3 toward a target 20 away; after 2 s it stops between z
        // 17 and 17.3, about 3 short.
        follower.destinationDistance = 20;
        Host.Frame(Step);
        Assert.Equal(0.3f, follower.transform.position.z, 3);
        Run(2);
        Assert.InRange(follower.transform.position.z, 17, 17.3f);
    }

    [Fact]
    public void MouseTargetMoverWaitsForAClickThenEasesThereFacingItOnTheGround()
    {
        var camera = Add<Camera>("Camera", new Vector3(0, 10, -10));
        camera.tag = "MainCamera";
        camera.transform.LookAt(new Vector3(10, 0, 10), Vector3.up);
        // The mover's up is checked against the direction from this sphere's centre to a point
        // 0.25 below the mover: at (10, 0, 10) that is (7, 19.75, 0) normalised.
        var ground = Add<SphereCollider>("Ground", new Vector3(3, -20, 10));
        ground.radius = 19;
        var mover = Add<MouseTargetMover>("Mover", new Vector3(0, 0, 5));
        mover.smooth = 5;
        // Nothing moves during a second without a click; 2 s after one, the mover is at the aimed
        // point (10, 0, 10).
        Run(1);
        Assert.Equal(new Vector3(0, 0, 5), mover.transform.position);
        Click(Center);
        Run(2);
        Assert.True(Vector3.Distance(new Vector3(10, 0, 10), mover.transform.position) < 0.01f);
        var normal = (mover.transform.position - new Vector3(0, 0.25f, 0) - ground.transform.position).normalized;
        Assert.True(Vector3.Distance(normal, mover.transform.up) < 0.05f);
        // From (0, 0, 5) to (10, 0, 10) the flat heading is (10, 0, 5), proportional to (2, 0, 1),
        // and the forward must lie within 5 degrees of it.
        var forward = mover.transform.forward;
        Assert.InRange(Angle(new Vector3(forward.x, 0, forward.z), new Vector3(2, 0, 1)), 0, 5);
    }

    [Fact]
    public void PlayerMoverMovesTheBodyByTheAxesInItsOwnFrame()
    {
        var mover = Add<PlayerMover>();
        mover.gameObject.AddComponent<Rigidbody>().useGravity = false;
        mover.movespeed = 5;
        // Turned 90 degrees about y, the body's own x axis points along world -z, so a Horizontal
        // axis of 1 moves it to z -0.1 over two frames.
        mover.transform.rotation = Quaternion.Euler(0, 90, 0);
        Input.SetAxis("Horizontal", 1);
        Host.Frame(Step);
        Host.Frame(Step);
        Assert.True(Vector3.Distance(new Vector3(0, 0, -0.1f), mover.transform.position) < 1e-4f);
    }

    [Fact]
    public void RollABallRollsByTheDistanceOverItsCircumference()
    {
        var ball = Add<RollABall>();
        ball.gameObject.AddComponent<SphereCollider>();
        ball.rigidbody.useGravity = false;
        ball.speed = 50;
        // Tilting along x must roll the ball toward +z. A default SphereCollider has radius 0.5,
        // so one turn covers π units, and the angle must be rolled / π × 360 degrees, e.g. 360 for
        // a roll of π.
        Input.acceleration = new Vector3(1, 0, 0);
        Run(0.5f);
        float rolled = ball.transform.position.z;
        Assert.True(rolled > 0.1f);
        Assert.Equal(rolled / Mathf.PI * 360, Angle(Quaternion.identity, ball.transform.rotation), 0);
    }

    [Fact]
    public void PlanetDraggerDragsTowardTheMouseOnTheGroundAndStandsOnThePlanet()
    {
        var camera = Add<Camera>("Camera", new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        var dragger = Add<PlanetDragger>("Dragger");
        // The planet centre is 10 below the dragger, so standing on it means up is +y.
        dragger.planet = Levels.Make("Planet", new Vector3(0, -10, 0)).transform;
        dragger.moveSpeed = 10;
        // One frame of a press at Center with moveSpeed 10 moves the dragger to z -0.2; releasing
        // the press moves it no further.
        Press(Center);
        Assert.True(Vector3.Distance(new Vector3(0, 0, -0.2f), dragger.transform.position) < 1e-4f);
        Assert.True(Vector3.Distance(Vector3.up, dragger.transform.up) < 1e-3f);
        Press(Center, false);
        Assert.True(Vector3.Distance(new Vector3(0, 0, -0.2f), dragger.transform.position) < 1e-4f);
    }
}
