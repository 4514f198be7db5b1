/*
 * Xunit tests of the world around the ride: the recycled gameplay road ring and removal of objects
 * left behind, the menu road pieces, explosion cleanup, wheel spin, pickup rotation, shadows, the
 * garage's scrolling roads and the highlight keys. Most tests move a transform directly, then step
 * the engine and check how the scene's scripts have responded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests
{
    [Fact]
    public void TheRoadRingRecyclesAheadAndObjectsBehindAreRemoved()
    {
        Play.Level("gameplay");
        Engine.Run(1);
        Transform bike = Engine.Find("Bike0").transform, piece0 = Engine.Find("RoadPiece0").transform, piece1 = Engine.Find("RoadPiece1").transform;
        // A car 45 behind the bike still exists after 0.2 seconds and is destroyed by 0.4.
        var car = (GameObject)Object.Instantiate(Play.Spawner.cars[0], new Vector3(8, Levels.RoadY, bike.position.z - 45), Quaternion.identity);
        Engine.Run(0.2f);
        Assert.True(car);
        Engine.Run(0.2f);
        Assert.False(car);
        // At z 2300, RoadPiece0 jumps to 2 × 1996 = 3992, past RoadPiece1 at 1996, and the
        // mountains stay 900 ahead. At z 4300, piece1 jumps to 3 × 1996 = 5988, so the pieces
        // leapfrog in steps of 1996.
        bike.position = new Vector3(2, Levels.RoadY, 2300);
        Engine.Run(0.1f);
        Assert.Equal(2 * 1996, piece0.position.z, 0);
        Assert.Equal(1996, piece1.position.z, 0);
        Assert.Equal(bike.position.z + 900, Engine.Find("Mountains").transform.position.z, 0);
        bike.position = new Vector3(2, Levels.RoadY, 4300);
        Engine.Run(0.1f);
        Assert.Equal(3 * 1996, piece1.position.z, 0);
        Assert.Equal(2 * 1996, piece0.position.z, 0);
        Play.NoErrors();
    }

    [Fact]
    public void MenuRoadPiecesSpawnTheNextOnceAndLeaveBehindTheCamera()
    {
        Play.Level("menu");
        Engine.Frame();
        // The first spawned piece sits at z 23.44677. After 5 seconds the original Road is gone.
        // Every live piece then lies between 125 behind and 44 ahead of the camera, and no two
        // share a z.
        Assert.Equal(23.44677f, Engine.Find("Road(Clone)").transform.position.z, 3);
        Engine.Run(5);
        GameObject[] pieces = Engine.objects.Where(o => o.live && o.GetComponent<CreatRoad>() != null).ToArray();
        Assert.Null(Engine.Find("Road"));
        float camera = Engine.Find("Main Camera").transform.position.z;
        Assert.All(pieces, p => Assert.InRange(p.transform.position.z, camera - 125, camera + 44));
        Assert.Equal(pieces.Length, pieces.Select(p => p.transform.position.z).Distinct().Count());
    }

    [Fact]
    public void AnExplosionGoesAfterItsTimeAndItsDetachedSmokeLater()
    {
        Play.Level("gameplay");
        Engine.Frame();
        var spawn = Play.Spawner;
        // The explosion prefab comes from the car's explode field and brings a Smoke object with
        // it. After 1.04 seconds the explosion is destroyed, but the smoke has no parent and
        // survives two more seconds.
        var explosion = (GameObject)Object.Instantiate(spawn.cars[0].GetComponent<Opponent_AI>().explode, Vector3.zero, Quaternion.identity);
        GameObject smoke = Engine.objects.Single(o => o.live && o.name == "Smoke");
        Engine.Run(1.04f);
        Assert.False(explosion);
        Assert.True(smoke);
        Assert.Null(smoke.transform.parent);
        Engine.Run(2);
        Assert.False(smoke);
    }

    [Fact]
    public void WheelsPickupsAndShadowsFollowTheirRules()
    {
        Play.Level("gameplay");
        Engine.Run(3);
        BikeControl bike = Play.Get<BikeControl>("Bike0");
        Transform mesh = bike.wheel_front.GetComponent<wheelspin>().wheelTransform;
        float before = mesh.localEulerAngles.z, rpm = bike.wheel_front.rpm;
        Engine.Frame();
        // The mesh turns rpm / 60 × -360 degrees a second over one step, with 720 added before the
        // modulo so the sum wraps into 0 to 360. For example, before 10, rpm -1200 and a step of
        // 0.02 give 10 + 144 + 720 = 874, and 874 % 360 = 154.
        Assert.Equal((before + bike.wheel_front.rpm / 60 * -360 * Engine.step + 720) % 360, mesh.localEulerAngles.z, 0);
        Assert.True(rpm < -1000);
        // A pickup 100 ahead has a yaw of 150 after one second.
        var pickup = (GameObject)Object.Instantiate(Play.Spawner.bost_nos[1], new Vector3(-5, Levels.RoadY, bike.transform.position.z + 100), Quaternion.identity);
        Engine.Run(1);
        Assert.Equal(150, pickup.transform.eulerAngles.y, 0);
        // The MotorbikeShoot state zeroes the rider's local x and keeps y.
        bike.biker_.transform.localPosition = new Vector3(0.5f, 0.2f, 0);
        bike.biker_.animator.Play("MotorbikeShoot");
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0.2f, 0).ToString(), bike.biker_.transform.localPosition.ToString());
        // Bike0's shadow copies the bike's x and z and sits 0.5 below RoadY, compared as strings.
        // The inactive Bike1's shadow stays at z 0.
        Vector3 shadow = Engine.Find("Bike0Shadow").transform.position, p = bike.transform.position;
        Assert.Equal(p.x + "/" + p.z + "/" + (Levels.RoadY - 0.5f), shadow.x + "/" + shadow.z + "/" + shadow.y);
        Assert.Equal(0, Engine.Find("Bike1Shadow").transform.position.z);
    }

    [Fact]
    public void TheGarageSpinsItsWheelsAndScrollsBothRoads()
    {
        // After 1 second the garage front wheel is at 150 degrees, Bg0 at x -20 and GarageRoad1 at
        // 94. By 4.16 seconds GarageRoad0 is at 124 with i at 0, and by 6.22 seconds Bg0 is at
        // 124.
        Play.Level("garage");
        Engine.Run(1);
        Assert.Equal(150, Engine.Find("WheelFront").transform.localEulerAngles.z, 0);
        Assert.Equal(-20, Engine.Find("Bg0").transform.position.x, 1);
        Assert.Equal(124 - 30, Engine.Find("GarageRoad1").transform.position.x, 1);
        Engine.Run(3.16f);
        Assert.Equal(124, Engine.Find("GarageRoad0").transform.position.x, 0);
        Assert.Equal(0, Play.Get<RoadScript_BikeSelect>("GarageRoad").i);
        Engine.Run(2.06f);
        Assert.Equal(124, Engine.Find("Bg0").transform.position.x, 0);
    }

    [Fact]
    public void TabQAndZSwitchTheHighlighting()
    {
        Play.Level("garage");
        Engine.Frame();
        // Tab turns on constant highlighting of GarageBike0, and Q switches it to immediate. Tab,
        // Q and Z pressed before the same frame leave both off.
        var glow = Play.Get<HighlightableObject>("GarageBike0");
        Input.PressKey(KeyCode.Tab);
        Engine.Frame();
        Assert.True(glow.constantly && !glow.immediate);
        Input.PressKey(KeyCode.Q);
        Engine.Frame();
        Assert.False(glow.constantly);
        Assert.True(glow.immediate);
        Input.PressKey(KeyCode.Tab);
        Input.PressKey(KeyCode.Q);
        Input.PressKey(KeyCode.Z);
        Engine.Frame();
        Assert.False(glow.constantly || glow.immediate);
    }
}
