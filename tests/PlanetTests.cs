/*
 * Tests the planet gravity, movement, camera-follow and spin scripts on bare objects. Planet makes
 * a sphere collider at the origin tagged World on the ground layer, and Player makes an empty
 * object tagged Player. Each test adds the script under test with Add, advances frames with
 * Host.Frame(Step) or Run, and checks rigidbody velocity, drag, grounded, attractor and
 * transforms. Some tests move objects between frames to cross a surface, a trigger or a target.
 */
using UnityEngine;
using Xunit;

public class PlanetTests : Scene
{
    static GameObject Planet(float radius = 10)
    {
        var planet = Levels.Make("Planet");
        planet.tag = "World";
        planet.layer = Levels.GroundLayer;
        planet.AddComponent<SphereCollider>().radius = radius;
        return planet;
    }

    static GameObject Player(Vector3 at, Quaternion rotation)
    {
        var player = Levels.Make("Hero", at);
        player.tag = "Player";
        player.transform.rotation = rotation;
        return player;
    }

    [Fact]
    public void FauxGravityPullsABodyToThePlanetAndStandsItUp()
    {
        Planet().AddComponent<FauxGravityAttractor>();
        var body = Add<FauxGravityBody>("Body", new Vector3(0, 20, 0));
        body.gameObject.AddComponent<SphereCollider>();
        body.rigidbody.mass = 2;
        body.rigidbody.freezeRotation = true;
        body.transform.rotation = Quaternion.Euler(0, 0, 90);
        Host.Frame(Step);
        Assert.False(body.rigidbody.useGravity);
        Assert.Equal(0.1f, body.rigidbody.drag);
        // After one frame of 0.02 s, the velocity is −10 · 0.02 · (1 − 0.1 · 0.02) = −0.1996. That
        // is a pull of 10 units/s² toward the planet, reduced by the drag of 0.1. The body also
        // turns from 90° to 81° off upright in that frame.
        Assert.Equal(-10 * Step * (1 - 0.1f * Step), body.rigidbody.velocity.y, 4);
        Assert.Equal(81, Angle(Vector3.up, body.transform.up), 0);

        // At y = 10.4 the body is 0.4 above the radius-10 surface, so it counts as grounded. The
        // drag rises to 1 one frame later, and at y = 15 grounded drops back to 0.
        body.transform.position = new Vector3(0, 10.4f, 0);
        Host.Frame(Step);
        Assert.Equal(1, body.grounded);
        Host.Frame(Step);
        Assert.Equal(1, body.rigidbody.drag);
        body.transform.position = new Vector3(0, 15, 0);
        Host.Frame(Step);
        Assert.Equal(0, body.grounded);
    }

    [Fact]
    public void FauxGravitySwitchHandsABodyOverAndLetsItFloat()
    {
        Planet().AddComponent<FauxGravityAttractor>();
        var other = Levels.Make("Moon", new Vector3(100, 0, 0)).AddComponent<FauxGravityAttractor>();
        var gate = Add<FauxGravitySwitch>("Gate", new Vector3(0, 30, 0));
        gate.gameObject.AddComponent<SphereCollider>().radius = 2;
        gate.OnEnterActive = gate.OnExitActive = true;
        gate.OnEnterSetAttractor = other;
        var body = Add<FauxGravityBody>("Body", new Vector3(0, 20, 0));
        body.gameObject.AddComponent<SphereCollider>();
        Host.Frame(Step);
        // y = 29 lies inside the radius-2 gate at y = 30, so the body is handed to the moon. At y
        // = 40 it has left the gate, and OnExitActive clears the attractor. With no attractor, a
        // stopped body stays stopped.
        body.transform.position = new Vector3(0, 29, 0);
        Host.Frame(Step);
        Assert.Same(other, body.attractor);
        body.transform.position = new Vector3(0, 40, 0);
        Host.Frame(Step);
        Assert.Null(body.attractor);
        body.rigidbody.velocity = Vector3.zero;
        Run(0.5f);
        Assert.Equal(Vector3.zero, body.rigidbody.velocity);
    }

    [Fact]
    public void FauxGravity1PullsEachPhysicsStepWithoutMassAndTurnsTheBodyUp()
    {
        Planet().AddComponent<FauxGravityAttractor1>();
        var body = Add<FauxGravityBody1>("Body", new Vector3(20, 0, 0));
        var rigidbody = body.gameObject.AddComponent<Rigidbody>();
        rigidbody.mass = 2;
        // One frame freezes rotation and turns the body's up to +x, away from the planet. Each
        // frame then adds −0.1 to x velocity: −5·0.02 after the first frame and −10·0.02 after the
        // second. The mass of 2 does not change this.
        Host.Frame(Step);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, rigidbody.constraints);
        Assert.True(Vector3.Distance(Vector3.right, body.transform.up) < 1e-3f);
        Assert.Equal(-5 * Step, rigidbody.velocity.x, 4);
        Host.Frame(Step);
        Assert.Equal(-10 * Step, rigidbody.velocity.x, 4);
    }

    [Fact]
    public void ForceDrivesTheBodyOnlyWhileASurfaceIsBelow()
    {
        Planet();
        var mover = Add<force>("Mover", new Vector3(0, 12, 0));
        mover.gameObject.AddComponent<Rigidbody>().useGravity = false;
        mover.transform.rotation = Quaternion.Euler(0, 90, 0);
        // Facing +x at y = 12 with the radius-10 planet below, one frame sets the velocity to 10
        // along forward and −0.5 downward. Flipped upside down, its down points away from the
        // planet, so the velocity is left as it was.
        Host.Frame(Step);
        Assert.Equal(new Vector3(10, -0.5f, 0), mover.rigidbody.velocity);
        mover.transform.rotation = Quaternion.Euler(180, 0, 0);
        mover.rigidbody.velocity = Vector3.up;
        Host.Frame(Step);
        Assert.Equal(Vector3.up, mover.rigidbody.velocity);
    }

    [Fact]
    public void CameraLimitsFollowsBehindAndAboveThePlayerLookingAtIt()
    {
        // The player faces +x. After 3 s the camera settles 10 behind and 5 above it, at (−10, 5,
        // 0), and looks straight at the origin.
        Player(new Vector3(0, 0, 0), Quaternion.Euler(0, 90, 0));
        var follow = Add<cameralimits>("Camera");
        follow.toplimitZ = 10;
        follow.toplimitY = 5;
        follow.speed = 5;
        Run(3);
        Assert.True(Vector3.Distance(new Vector3(-10, 5, 0), follow.transform.position) < 0.01f);
        Assert.True(Vector3.Distance(-follow.transform.position.normalized, follow.transform.forward) < 1e-3f);
    }

    [Fact]
    public void FacilEasesItsTurnAndStopsOnceThePlayerIsGone()
    {
        var hero = Player(new Vector3(0, 0, 0), Quaternion.identity);
        var follow = Add<facil>("Camera", new Vector3(0, 5, -10));
        follow.toplimitZ = 10;
        follow.toplimitY = 5;
        follow.speed = 5;
        follow.rspeed = 5;
        // After one frame the camera has turned only part of the way, between 1° and 25° off +z.
        // After 2 more seconds it looks at the player.
        Host.Frame(Step);
        Assert.InRange(Angle(Vector3.forward, follow.transform.forward), 1, 25);
        Run(2);
        Assert.True(Vector3.Distance(-follow.transform.position.normalized, follow.transform.forward) < 1e-2f);

        // Once the hero is destroyed, a hero made later is not picked up, and the camera stays
        // where it was.
        Object.Destroy(hero);
        Host.Frame(Step);
        var at = follow.transform.position;
        Player(new Vector3(50, 0, 0), Quaternion.identity);
        Run(1);
        Assert.Equal(at, follow.transform.position);
    }

    [Fact]
    public void ParentiadorKeepsToThePlayerAndCopiesItsRotationWhenAsked()
    {
        var hero = Player(new Vector3(1, 2, 3), Quaternion.Euler(0, 45, 0));
        var follower = Add<parentiador>();
        Host.Frame(Step);
        // Position is copied at once, but rotation stays identity until rot is set.
        Assert.Equal(hero.transform.position, follower.transform.position);
        Assert.Equal(Quaternion.identity, follower.transform.rotation);
        follower.rot = true;
        hero.transform.position = new Vector3(4, 5, 6);
        Host.Frame(Step);
        Assert.Equal(hero.transform.position, follower.transform.position);
        Assert.Equal(hero.transform.rotation, follower.transform.rotation);
    }

    [Fact]
    public void ParentiadorSemYCopiesXAndZAndTheChosenRotationAngles()
    {
        var hero = Player(new Vector3(1, 2, 3), Quaternion.Euler(0, 60, 0));
        var follower = Add<ParentiadorSemY>("Follower", new Vector3(0, 7, 0));
        Host.Frame(Step);
        // The follower keeps its own y of 7 and takes x and z from the hero. Its rotation matches
        // the hero's 60° yaw only after CopyRotationY is set.
        Assert.Equal(new Vector3(1, 7, 3), follower.transform.position);
        Assert.Equal(Quaternion.identity, follower.transform.rotation);
        follower.CopyRotationY = true;
        Host.Frame(Step);
        Assert.InRange(Angle(hero.transform.rotation, follower.transform.rotation), 0, 0.01f);
    }

    [Fact]
    public void SmoothFollow2DDampsXAndYAndKeepsZ()
    {
        var follower = Add<SmoothFollow2D>("Follower", new Vector3(0, 0, -10));
        follower.target = Levels.Make("Target", new Vector3(4, 2, 7)).transform;
        // After 0.3 s, x is partway toward the target's 4 and z stays −10. By 3.3 s the follower
        // reaches (4, 2, −10).
        Run(0.3f);
        Assert.InRange(follower.transform.position.x, 1, 3.5f);
        Assert.Equal(-10, follower.transform.position.z);
        Run(3);
        Assert.True(Vector3.Distance(new Vector3(4, 2, -10), follower.transform.position) < 0.01f);
    }

    [Fact]
    public void OrbitersAndSpinnersTurnAtTheirDegreesASecond()
    {
        var center = Levels.Make("Center", new Vector3(0, 0, 0)).transform;
        var orbit = Add<rotAround>("Orbit", new Vector3(10, 0, 0));
        orbit.target = center;
        orbit.degrees = 90;
        var tilted = Add<RotateAround1>("Tilted", new Vector3(0, 10, 0));
        tilted.target = center;
        tilted.degrees = 90;
        tilted.xx = 1;
        var spinner = Add<rotateobjct>("Spinner");
        spinner.zrot = 45;
        Run(1);
        // At 90°/s for one second, (10, 0, 0) turned about up around the origin lands at (0, 0,
        // −10). With xx = 1, (0, 10, 0) turned 90° about x lands at (0, 0, 10), and the spinner
        // reaches 45° about z.
        Assert.True(Vector3.Distance(new Vector3(0, 0, -10), orbit.transform.position) < 0.01f);
        Assert.True(Vector3.Distance(new Vector3(0, 0, 10), tilted.transform.position) < 0.01f);
        Assert.Equal(45, spinner.transform.rotation.eulerAngles.z, 1);
    }
}
