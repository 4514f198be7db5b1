/*
 * Xunit tests of how a run ends: crashing into a car or a side hurdle, hitting a plain hurdle, and
 * a rival's kick. Each rides bike 0 with Play.Ride and places the obstacle just ahead. It then
 * checks game_over, the ragdoll, the camera target, the time scale and the later game-over screen.
 * Waits after a crash are written as a number over 0.4, matching the 0.4 time scale the crash
 * sets.
 */
using UnityEngine;
using Xunit;

public class CrashTests
{
    [Fact]
    public void ACrashIntoACarRagdollsTheRiderAndEndsTheRunAfterFourSeconds()
    {
        BikeControl bike = Play.Ride();
        int ads = AdsManager.SharedObject().interstitials;
        // A car 3 ahead in the bike's line ends the run within two frames.
        Play.Put(Play.Spawner.cars[0], 0, 3);
        Engine.Frame();
        Engine.Frame();
        Assert.True(bike.game_over);
        Assert.Equal("crash", bike.audio.clip.name);
        Assert.False(bike.cur_body_hide.active);
        Assert.True(bike.rg_doll.active);
        Assert.Same(bike.rg_doll_rigid.transform, bike.maincam.target);
        // The camera now follows the ragdoll rather than the bike, and the ragdoll keeps a forward
        // speed above 38.
        Assert.True(bike.rg_doll_rigid.rigidbody.velocity.z > 38);
        Assert.Equal(0.4f, Time.timeScale);
        Assert.True(bike.anim.GetBool("crash"));
        Assert.Equal(PlayerPrefs.GetFloat("HighScore", 0), Play.Get<Leaderboard>("Bike0").reported);
        // At this point ohNo is playing and the back wheel brakes with 4000, but
        // GameControl.gameOver is still false. The later wait sets it, restores time scale 1, adds
        // one interstitial and draws gameover_bg.
        Engine.Run(1 / 0.4f);
        Assert.True(bike.ohNo.isPlaying);
        Assert.Equal(4000, bike.wheel_back.brakeTorque);
        Assert.False(bike.game_control.gameOver);
        Engine.Run(3 / 0.4f);
        Assert.True(bike.game_control.gameOver);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(ads + 1, AdsManager.SharedObject().interstitials);
        Assert.Contains("texture gameover_bg", GUI.drawn);
        Play.NoErrors();
    }

    [Fact]
    public void ARunCrashesOnceAndASideHurdleCrashesItToo()
    {
        BikeControl bike = Play.Ride();
        int ads = AdsManager.SharedObject().interstitials;
        // A copy of Barrier retagged SideHurdle ends the run on the next frame. The extra GetHit
        // calls, direct and by message, still add only one interstitial over the full wait.
        Play.Put(Engine.Find("Barrier"), 0, 2).tag = "SideHurdle";
        Engine.Frame();
        Assert.True(bike.game_over);
        bike.GetHit();
        bike.gameObject.SendMessage("GetHit");
        Engine.Run(5 / 0.4f);
        Assert.Equal(ads + 1, AdsManager.SharedObject().interstitials);
    }

    [Fact]
    public void AHurdleEndsTheRunAtOnceWithoutARagdoll()
    {
        BikeControl bike = Play.Ride();
        // A Hurdle 1.5 ahead sets gameOver in one frame, with time scale left at 1 and no ragdoll.
        Play.Put(Engine.Find("Hurdle"), 0, 1.5f);
        Engine.Frame();
        Assert.True(bike.game_control.gameOver);
        Assert.True(bike.anim.GetBool("crash"));
        Assert.False(bike.rg_doll.active);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ARivalsArmedKickHitsThePlayerOnce()
    {
        BikeControl bike = Play.Ride();
        // A rival 1 across and 0.7 ahead does not end the run on contact. The player goes down
        // only after it plays Kick1 and its hit_bike gets HitEnemyRight, and hit_ reads false
        // afterwards.
        GameObject rival = Play.Put(Play.Spawner.enemyBikes[0], 1, 0.7f);
        Engine.Frame();
        Assert.False(bike.game_over);
        rival.GetComponent<EnemyBikerAI>().anim.Play("Kick1");
        rival.GetComponent<EnemyBikerAI>().hit_bike.gameObject.SendMessage("HitEnemyRight");
        Engine.Frame();
        Assert.True(bike.game_over);
        Assert.False(rival.GetComponent<EnemyBikerAI>().hit_bike.hit_);
        Assert.Equal(0.4f, Time.timeScale);
    }
}
