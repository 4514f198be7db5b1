/*
 * Xunit tests of the player's combat: shooting cars and rival bikes, punching a rival, choosing a
 * target, and the gun with no ammo. Each test starts from Play.Ride, which loads the gameplay
 * level from cleared PlayerPrefs and a fixed random seed. It then places enemies relative to Bike0
 * with Play.Put and drives the rider with SendMessage, stepping the engine with Engine.Frame or
 * Engine.Run. Assertions read public fields of the bike, rider and AI and the recorded GUI draw
 * list, so the order of messages and frames in each test matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    [Fact]
    public void ThreeAimedShotsExplodeACar()
    {
        BikeControl bike = Play.Ride();
        // The car sits 4 across and 30 ahead, and the single frame after IKEnable must make it the
        // rider's target_obj.
        GameObject car = Play.Put(Play.Spawner.cars[0], 4, 30);
        var ai = car.GetComponent<Opponent_AI>();
        GameObject rider = bike.biker_.gameObject;
        // Twelve rounds, so the three shots below leave 9.
        bike.biker_.ammo_count = 12;
        // IKEnable followed by one frame is enough for the right hand to reach full IK weight and
        // for the look-at point to take the car's x.
        rider.SendMessage("IKEnable");
        Engine.Frame();
        Assert.Same(car, bike.biker_.target_obj);
        Assert.Equal(1, bike.biker_.animator.ikPositionWeight[(int)AvatarIKGoal.RightHand]);
        Assert.Equal(car.transform.position.x, bike.biker_.animator.lookAtPosition.x);
        // Each shot gets 0.3 seconds before the next. After three, the car's power_ reads 1, dest_
        // is set, an explosion exists and its first wheel has no motor torque.
        for (int shot = 0; shot < 3; shot++)
        {
            rider.SendMessage("FireGun");
            Engine.Run(0.3f);
        }
        Assert.Equal(9, bike.biker_.ammo_count);
        Assert.Equal(1, ai.power_);
        Assert.True(ai.dest_);
        Assert.Contains(Engine.objects, o => o.name == "Explosion(Clone)");
        Assert.Equal(0, ai.wheels_[0].motorTorque);
        // The CarDestroy tag is checked only after a further 0.8 seconds, so it can be applied
        // later than dest_.
        Engine.Run(0.8f);
        Assert.Equal("CarDestroy", car.tag);
        // A rival placed after the car is down ends its run from a single shot. Cash, cleared by
        // Play.Level, then reads 100.
        var rival = Play.Put(Play.Spawner.enemyBikes[0], -4, 20).GetComponent<EnemyBikerAI>();
        Engine.Frame();
        rider.SendMessage("FireGun");
        Engine.Run(0.3f);
        Assert.True(rival.game_over && rival.dest_);
        Assert.Equal(100, PlayerPrefs.GetInt("Cash", 0));
        Play.NoErrors();
    }

    [Fact]
    public void APunchOnTheArmedSideHitsARival()
    {
        BikeControl bike = Play.Ride();
        GameObject rival = Play.Put(Play.Spawner.enemyBikes[0], 1, 0);
        // Holding the mouse at (1060, 660) for one frame sets the bike animator's Hit integer to
        // 1. held is cleared right after so later frames see no press.
        GUI.mouse = new Vector2(1060, 660);
        GUI.held = true;
        Engine.Frame();
        GUI.held = false;
        Assert.Equal(1, bike.anim.GetInteger("Hit"));
        // With the rival 1 to the right, HitEnemyLeft only sets hit_left and leaves it riding.
        // HitEnemyRight then ragdolls it, sets crash, pays 100 and leaves the player's run going.
        bike.gameObject.SendMessage("HitEnemyLeft");
        Engine.Frame();
        Assert.False(rival.GetComponent<EnemyBikerAI>().game_over);
        Assert.True(bike.hit_left);
        bike.gameObject.SendMessage("HitEnemyRight");
        Engine.Frame();
        var ai = rival.GetComponent<EnemyBikerAI>();
        Assert.True(ai.game_over && ai.dest_ && ai.rg_doll.active && ai.anim.GetBool("crash"));
        Assert.Equal("null", bike.game_control.en_);
        Assert.Equal(100, PlayerPrefs.GetInt("Cash", 0));
        Assert.False(bike.game_over);
    }

    [Fact]
    public void TheRiderAimsAtTheNearestEnemyNotMoreThanTwoBehind()
    {
        BikeControl bike = Play.Ride();
        GameObject[] cars = Play.Spawner.cars;
        // Cars sit 2.5 behind, 1.5 behind and 10 ahead, and GetTarget picks the one 1.5 behind.
        Play.Put(cars[0], 6, -2.5f);
        GameObject near = Play.Put(cars[1], 6, -1.5f);
        Play.Put(cars[2], 6, 10);
        Assert.Same(near, bike.biker_.GetTarget());
        // Once that car is destroyed, the next target is more than 5 ahead, so the car 2.5 behind
        // is passed over.
        Object.Destroy(near);
        Engine.Frame();
        Assert.True(bike.biker_.GetTarget().transform.position.z > bike.transform.position.z + 5);
        // After IKEnable is sent twice, with a frame after each, both the right-hand IK weight and
        // the look-at weight read 0.
        bike.biker_.gameObject.SendMessage("IKEnable");
        Engine.Frame();
        bike.biker_.gameObject.SendMessage("IKEnable");
        Engine.Frame();
        Assert.Equal(0, bike.biker_.animator.ikPositionWeight[(int)AvatarIKGoal.RightHand]);
        Assert.Equal(0, bike.biker_.animator.lookAtWeight);
    }

    [Fact]
    public void WithoutAmmoTheGunDoesNothingAndTheShootButtonHides()
    {
        BikeControl bike = Play.Ride();
        GameObject rider = bike.biker_.gameObject;
        // Play.Ride leaves the rider without ammo here, so FireGun spawns no bullet and no shoot
        // button is drawn.
        rider.SendMessage("FireGun");
        Engine.Frame();
        Assert.DoesNotContain(Engine.objects, o => o.name == "Bullet(Clone)");
        Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("button shoot"));
        // One round brings the shoot button back on the next frame.
        bike.biker_.ammo_count = 1;
        Engine.Frame();
        Assert.Contains(GUI.drawn, d => d.StartsWith("button shoot"));
        // GunEnable swaps gun_pocket for gun_inhand without needing a frame.
        rider.SendMessage("GunEnable");
        Assert.True(bike.biker_.gun_inhand.active && !bike.biker_.gun_pocket.active);
        rider.SendMessage("FireGun");
        Engine.Frame();
        Assert.True(rider.audio.isPlaying);
        // The one bullet has a null target and starts more than 3 ahead of the bike. After 2
        // seconds it has been destroyed, which Unity's bool test on the object reports as false.
        GameObject bullet = Engine.objects.Single(o => o.name == "Bullet(Clone)");
        Assert.Null(bullet.GetComponent<Bullet>().target);
        Assert.True(bullet.transform.position.z > bike.transform.position.z + 3);
        Assert.Equal(0, bike.biker_.ammo_count);
        Engine.Run(2);
        Assert.False(bullet);
    }
}
