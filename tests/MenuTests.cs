/*
 * Xunit tests of the main menu's background scene, where a bike rides under the camera and cars
 * are spawned, steer between lanes and are removed. Car builds one menu car between two moved
 * walls after the menu bike is destroyed, and returns it after its first frame. Play.DesX then
 * reads the car's private des_x.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void CarsSpawnInTurnDriveAndLeaveBehindTheBike()
    {
        Play.Level("menu");
        // At 1.02 seconds the bike is near z 30.6 with the camera 8 behind it, and the first
        // spawned car, MenuCar2, exists.
        Engine.Run(1.02f);
        GameObject bike = Engine.Find("MenuBike");
        Assert.Equal(30.6f, bike.transform.position.z, 1);
        Assert.Equal(bike.transform.position.z - 8, Engine.Find("Main Camera").transform.position.z, 0);
        GameObject first = Engine.Find("MenuCar2(Clone)");
        Assert.NotNull(first);
        // Further cars appear a second apart, MenuCar3 and then MenuCar1, which faces 270 degrees.
        Engine.Run(1);
        Assert.NotNull(Engine.Find("MenuCar3(Clone)"));
        Engine.Run(1);
        var car = Engine.Find("MenuCar1(Clone)").GetComponent<Opponent_AI_Main>();
        Assert.Equal(270, car.transform.eulerAngles.y, 0);
        Engine.Run(1);
        // By about 4 seconds the first car is gone, while MenuCar1 drives at over 4 with motor
        // torque 20.
        Assert.False(first);
        Assert.True(car.rigidbody.velocity.z > 4);
        Assert.Equal(20, car.wheels_[0].motorTorque);
        Play.NoErrors();
    }

    /// <summary>A menu car at x, alone between walls at left and right, after its first lane decision.</summary>
    static Opponent_AI_Main Car(float x, float left, float right)
    {
        Play.Level("menu");
        Engine.Run(0.5f);
        GameObject prefab = Play.Get<MainMenuSpawn>("Spawner").cars[0];
        Object.Destroy(Engine.Find("MenuBike"));
        Engine.Frame();
        // The walls sit at z 11.7, just ahead of the car made at z 10.
        Engine.Find("WallLeft").transform.localPosition = new Vector3(left, 0, 11.7f);
        Engine.Find("WallRight").transform.localPosition = new Vector3(right, 0, 11.7f);
        var car = (GameObject)Object.Instantiate(prefab, new Vector3(x, 0, 10), Quaternion.Euler(0, -90, 0));
        Engine.Frame();
        return car.GetComponent<Opponent_AI_Main>();
    }

    [Fact]
    public void ASideCountsFreeOnlyWhenSomethingIsHitBeyondFourAndAHalf()
    {
        // Walls at ±8 give des_x 0 for a car at 2, walls at ±200 leave it at 2, and walls at ±3
        // leave a car at 0.5 where it is.
        Assert.Equal(0, Play.DesX(Car(2, -8, 8)));
        Assert.Equal(2, Play.DesX(Car(2, -200, 200)));
        Assert.Equal(0.5f, Play.DesX(Car(0.5f, -3, 3)));
        // With the left wall at -8 and the right at 3, a car at 0 picks -3.5. Within 2 seconds its
        // body and left wheel have turned toward that lane. With Ai_ off, it settles near -3.5
        // facing 270 with the wheel straight.
        Opponent_AI_Main car = Car(0, -8, 3);
        Assert.Equal(-3.5f, Play.DesX(car));
        Engine.Run(2);
        Assert.True(car.transform.position.x < -2);
        Assert.InRange(car.transform.eulerAngles.y, 260, 263);
        Assert.InRange(car.w_l.localEulerAngles.y, 329, 332);
        car.Ai_ = false;
        Engine.Run(30);
        Assert.InRange(car.transform.position.x, -3.75f, -3.25f);
        Assert.Equal(270, car.transform.eulerAngles.y, 0);
        // Adding 180 before the modulo maps a wheel angle just below 360 or just above 0 to about
        // 180. For example, 359.5 gives 179.5 and 0.5 gives 180.5, so one range covers both.
        Assert.InRange((car.w_l.localEulerAngles.y + 180) % 360, 179, 181);
    }

    [Fact]
    public void HitByThePlayerACarStopsAndEndsItsRun()
    {
        Play.Level("menu");
        Engine.Run(0.5f);
        GameObject bike = Engine.Find("MenuBike");
        // With the DestroyZone removed, a car made 2.5 ahead of the bike stands still on its first
        // frame. It sets game_over between 0.9 and 1 second later.
        Object.Destroy(Engine.Find("DestroyZone"));
        var car = ((GameObject)Object.Instantiate(Play.Get<MainMenuSpawn>("Spawner").cars[0], bike.transform.position + new Vector3(0, 0, 2.5f), Quaternion.identity)).GetComponent<Opponent_AI_Main>();
        Engine.Frame();
        Assert.Equal(0, car.rigidbody.velocity.magnitude);
        Engine.Run(0.9f);
        Assert.False(car.game_over);
        Engine.Run(0.1f);
        Assert.True(car.game_over);
    }
}
