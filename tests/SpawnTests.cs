/*
 * Tests the gameplay spawner, the rival bikers and the traffic cars by loading a level, advancing
 * simulated time with Engine.Run or Engine.Frame, and then checking object names, positions,
 * animator values and speeds. Names and Rival are shared helpers. Rival places an enemy bike at an
 * offset from the player and gives it Bike0's velocity, so any gap-based behaviour starts from
 * matched speeds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnTests
{
    /// <summary>
    /// Only live, root-level objects count, so child objects and destroyed objects never change the
    /// result; names come back in Engine.objects order.
    /// </summary>
    static string[] Names(string prefix) => Engine.objects.Where(o => o.live && o.transform.parent == null && o.name.StartsWith(prefix)).Select(o => o.name).ToArray();

    static EnemyBikerAI Rival(float dx, float dz)
    {
        GameObject rival = Play.Put(Play.Spawner.enemyBikes[0], dx, dz);
        // Naming by the z gap gives distinct names, for example dz 20 gives "R20", which lets
        // tests compare against game_control.en_.
        rival.name = "R" + dz;
        rival.GetComponent<Rigidbody>().velocity = Engine.Find("Bike0").GetComponent<Rigidbody>().velocity;
        return rival.GetComponent<EnemyBikerAI>();
    }

    [Fact]
    public void TheSpawnerFollowsTheBikeAndSpawnsCarsRivalsAndPickupsUntilGameOver()
    {
        Play.Level("gameplay");
        var spawn = Play.Spawner;
        spawn.ab_timer = 3;
        Engine.Run(4.02f);
        Assert.Equal(new[] { "Car2(Clone)0" }, Names("Car"));
        // The spawner should stay 150 units ahead of the bike in z, and within a fixed x band.
        Assert.Equal(Engine.Find("Bike0").transform.position.z + 150, spawn.transform.position.z, 0);
        Assert.InRange(spawn.transform.position.x, -4.2f, 9.2f);
        Engine.Run(3);
        // Trimming keeps "Car2(Clone)0" whole (index of ')' plus 2) but cuts later cars at ')', so
        // their suffixes do not matter.
        Assert.Equal(new[] { "Car2(Clone)0", "Car3(Clone)" }, Names("Car").Select(n => n.Substring(0, n.IndexOf(')') + (n.Contains("2(") ? 2 : 1))));
        Assert.Equal(new[] { "Rival2(Clone)1" }, Names("Rival"));
        Assert.Single(Names("Boost"));
        Engine.Run(3);
        Assert.Single(Names("Ammo"));
        Assert.Equal(2, Names("Rival").Length);
        Assert.Equal(Levels.RoadY, Engine.Find(Names("Ammo")[0]).transform.position.y);
        // Limiting spawns to the first prefab lets the count of 4 tagged bikes mean two spawned
        // rivals plus the two placed here.
        spawn.enemyBikes = new[] { spawn.enemyBikes[0] };
        Rival(-6, 20);
        Rival(8, 40);
        Engine.Run(3);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("EnemyBike").Length);
        spawn.game_control.gameOver = true;
        // After gameOver, the car count must stay the same for 6 seconds, so no new cars spawn.
        int cars = Names("Car").Length;
        Engine.Run(6);
        Assert.Equal(cars, Names("Car").Length);
        Play.NoErrors();
    }

    [Fact]
    public void ARivalMatchesTheBikesSpeedFromTheGap()
    {
        Play.Level("gameplay");
        Engine.Run(1);
        EnemyBikerAI rival = Rival(-5, 1.5f);
        Engine.Frame();
        // speedControl is called directly so norm_speed follows the z gap alone. Starting 1.5
        // ahead gives 140, a gap of about -10 gives 150, about 30 gives 110, and about 120 gives
        // 40.
        rival.speedControl();
        Assert.Equal(140, rival.norm_speed);
        rival.transform.position = rival.transform.position + new Vector3(0, 0, -11.5f);
        rival.speedControl();
        Assert.Equal(150, rival.norm_speed, 0);
        rival.transform.position = rival.transform.position + new Vector3(0, 0, 40);
        rival.speedControl();
        Assert.Equal(110, rival.norm_speed, 0);
        rival.transform.position = rival.transform.position + new Vector3(0, 0, 90);
        rival.speedControl();
        Assert.Equal(40, rival.norm_speed);
    }

    [Fact]
    public void ANearRivalTakesTheAttackSlotClosesInAndKicks()
    {
        Play.Level("gameplay");
        Engine.Run(3);
        EnemyBikerAI rival = Rival(1.2f, 1);
        Engine.Run(0.5f);
        Transform bike = Engine.Find("Bike0").transform;
        // en_ holds the attacking rival's name and reads "null" when no rival is attacking.
        Assert.Equal(rival.name, rival.game_control.en_);
        // Here Hit is 1 for a rival on the bike's right; the rival on the left in the next test
        // gets 2.
        Assert.Equal(1, rival.anim.GetInteger("Hit"));
        Assert.Equal(bike.position.x + 1, rival.transform.position.x, 1);
        Assert.InRange(rival.transform.position.z - bike.position.z, 0, 2);
        rival.transform.position = rival.transform.position + new Vector3(0, 0, 30);
        Engine.Frame();
        Assert.Equal("null", rival.game_control.en_);
        Assert.Equal(0, rival.anim.GetInteger("Hit"));
        Assert.False(bike.GetComponent<BikeControl>().game_over);
    }

    [Fact]
    public void OnlyOneRivalAttacksAtATimeAndAnEnemyCrashesARival()
    {
        Play.Level("gameplay");
        Engine.Run(3);
        EnemyBikerAI first = Rival(-1.2f, 1), far = Rival(-6, 30), second = Rival(4, 1.5f);
        Engine.Run(0.5f);
        Assert.Equal(first.name, first.game_control.en_);
        Assert.Equal(2, first.anim.GetInteger("Hit"));
        Assert.Equal(0, second.anim.GetInteger("Hit"));
        // Putting the attacker on the other rival's position must crash both on the next frame.
        first.transform.position = second.transform.position;
        Engine.Frame();
        Assert.True(first.game_over && second.game_over);
        Assert.True(first.anim.GetBool("crash"));
    }

    [Fact]
    public void CarsDriveUnderFortyAndBrakeAtGameOver()
    {
        Play.Level("gameplay");
        Engine.Run(6);
        var car = Play.All<Opponent_AI>().First();
        Assert.True(car.audio.isPlaying);
        // Multiplying by 3.6 turns m/s into km/h, so the car must travel at about 36 to 42.
        Assert.InRange(car.rigidbody.velocity.magnitude * 3.6f, 36, 42);
        car.game_control.gameOver = true;
        Engine.Run(0.5f);
        Assert.Equal(0, car.rigidbody.velocity.magnitude, 1);
        Assert.All(car.wheels_, w => Assert.Equal(100, w.brakeTorque));
        Assert.False(car.audio.isPlaying);
        var rival = Play.All<EnemyBikerAI>().First();
        Assert.Equal(3000, rival.wheel_back.brakeTorque);
    }

    [Fact]
    public void ACarBesideTheBikeSeesItAndKeepsOffItsSide()
    {
        BikeControl bike = Play.Ride(8);
        var car = Play.Put(Play.Spawner.cars[0], 3.5f, 0).GetComponent<Opponent_AI>();
        Engine.Frame();
        // A car placed 3.5 to the right of the bike should aim more than 1 unit to the bike's
        // right.
        Assert.True(Play.DesX(car) > bike.transform.position.x + 1);
    }
}
