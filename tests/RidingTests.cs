/*
 * Xunit tests of riding bike 0: cruising speed and the meter, tilt steering, the nitro boost,
 * stunts, pickups and the cash rules. Each starts from Play.Ride and drives the bike through
 * Input.acceleration, Play.Touch and SendMessage. Play.Touch holds one finger with y measured from
 * the top. The tests then check the bike's public fields, PlayerPrefs and the GUI draw list.
 */
using UnityEngine;
using Xunit;

public class RidingTests
{
    [Fact]
    public void TheBikeHoldsItsSpeedAndTheMeterSavesTheBest()
    {
        BikeControl bike = Play.Ride(4);
        // Speed in units a second times 3.6 gives km/h. After 4 seconds it is between 138 and 142,
        // and the meter shows 139 or 140 with 1 km.
        Assert.InRange(bike.rigidbody.velocity.magnitude * 3.6f, 138, 142);
        Assert.Contains(GUI.drawn, d => d == "label meter \"139 km/h \\n  1 km\"" || d == "label meter \"140 km/h \\n  1 km\"");
        // HighScore holds the distance as z over 200, and the bike keeps heading 180.
        Assert.Equal(bike.transform.position.z / 200, PlayerPrefs.GetFloat("HighScore", 0), 2);
        Assert.Equal(180, bike.transform.eulerAngles.y, 2);
        Play.NoErrors();
    }

    [Fact]
    public void TiltSteersAndLeansWithinTheRoad()
    {
        BikeControl bike = Play.Ride();
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Engine.Run(1);
        // 0.1 x 2 x 140 / 140 x 0.5 x 1.5 = 0.15: a.x 15, 3 units a second, leaning by 40 x 0.15.
        Assert.Equal(15, bike.a.x);
        Assert.Equal(5, bike.transform.position.x, 1);
        Assert.Equal(6, bike.transform.eulerAngles.z, 1);
        // Full tilt for 2 seconds stops the bike at x -6 on the left and x 11 on the right, with
        // the heading still 180.
        Input.acceleration = new Vector3(-1, 0, 0);
        Engine.Run(2);
        Assert.Equal(-6, bike.transform.position.x, 3);
        Input.acceleration = new Vector3(1, 0, 0);
        Engine.Run(2);
        Assert.Equal(11, bike.transform.position.x, 3);
        Assert.Equal(180, bike.transform.eulerAngles.y, 2);
        Play.NoErrors();
    }

    [Fact]
    public void BoostNeedsTheZoneAndFuelAndLightsTheFlamesInTheNitroState()
    {
        BikeControl bike = Play.Ride();
        // The Nitro animator state is forced first. A one-second hold at (70, 714) without lifting
        // leaves boost_amoutn at 40, lights both flames, raises the pitch to 1.6 and passes 150
        // km/h.
        Play.Get<Animator>("Bike0").Play("Nitro");
        Play.Touch(70, 714, 1, false);
        Assert.Equal(40, bike.boost_amoutn, 0);
        Assert.True(bike.nos_[0].active && bike.nos_[1].active);
        Assert.Equal(1.6f, bike.audio.pitch);
        Assert.Equal(4.7f, bike.maincam.distance_set);
        Assert.True(bike.rigidbody.velocity.magnitude * 3.6f > 150);
        // A short touch that lifts ends the boost: the flames go off, speed_ returns to 140 and
        // the pitch to 1.
        Play.Touch(70, 714, 0.02f);
        Assert.False(bike.nos_[0].active);
        Assert.Equal(140, bike.speed_);
        Assert.Equal(1, bike.audio.pitch);
        // With boost_amoutn at 0, a half-second hold changes neither speed_ nor the flames.
        bike.boost_amoutn = 0;
        Play.Touch(70, 714, 0.5f);
        Assert.Equal(140, bike.speed_);
        Assert.False(bike.nos_[0].active);
    }

    [Fact]
    public void StuntsCycleAndPayTenOnceInTheActionState()
    {
        BikeControl bike = Play.Ride();
        // Each 0.2-second hold at (70, 568) advances the special integer by one. Half a second in
        // the Action state pays 10 cash.
        Play.Touch(70, 568, 0.2f, false);
        Assert.Equal(1, bike.anim.GetInteger("special"));
        bike.anim.Play("Action");
        Engine.Run(0.5f);
        Assert.Equal(10, PlayerPrefs.GetInt("Cash", 0));
        bike.anim.Play("Blend Tree");
        Play.Touch(70, 568, 0.2f, false);
        Assert.Equal(2, bike.anim.GetInteger("special"));
    }

    [Fact]
    public void PickupsFillAmmoAndAddBoostUpToAHundred()
    {
        BikeControl bike = Play.Ride();
        // Spawner pickup 1 fills ammo to 12 and pickup 0 raises boost to 85. A second pickup 0
        // stops at 100.
        Play.Put(Play.Spawner.bost_nos[1], 0, 2);
        Play.Put(Play.Spawner.bost_nos[0], 0, 2);
        Engine.Frame();
        Assert.Equal(12, bike.biker_.ammo_count);
        Assert.Equal(85, bike.boost_amoutn);
        Play.Put(Play.Spawner.bost_nos[0], 0, 2);
        Engine.Frame();
        Assert.Equal(100, bike.boost_amoutn);
        Assert.True(Play.Get<AudioSource>("Sounds") != null && bike.ammo_collect.isPlaying);
    }

    [Fact]
    public void CashPaysOnlyItsThreeAmountsAndPassingACarPaysFifteenOrAHundredInAStunt()
    {
        BikeControl bike = Play.Ride();
        // 50 is not one of the paid amounts and leaves cash at 0. 100, 10 and 15 sum to 125, each
        // plays its own pop-up once, and Help reads 1 afterwards.
        bike.gameObject.SendMessage("CashHandle", 50);
        Assert.Equal(0, PlayerPrefs.GetInt("Cash", 0));
        bike.gameObject.SendMessage("CashHandle", 100);
        bike.gameObject.SendMessage("CashHandle", 10);
        bike.gameObject.SendMessage("CashHandle", 15);
        Assert.Equal(125, PlayerPrefs.GetInt("Cash", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Help", 0));
        Assert.All(new[] { "showcash_anim", "showcash_anim10", "showcash_anim15" }, n => Assert.Equal(1, Play.Get<CashPopUp>(n).played));
        // Cash stays 125 for a second after a car is placed 2.5 across. After 1.1 more seconds and
        // a second car it reads 140, a single 15. In the Wheelie state a third car adds 100,
        // making 240.
        Play.Put(Play.Spawner.cars[0], 2.5f, 3);
        Engine.Run(1);
        Assert.Equal(125, PlayerPrefs.GetInt("Cash", 0));
        Engine.Run(1.1f);
        Play.Put(Play.Spawner.cars[1], 2.5f, 3);
        Engine.Frame();
        Assert.Equal(140, PlayerPrefs.GetInt("Cash", 0));
        bike.anim.Play("Wheelie", "Stunt");
        Engine.Run(2.1f);
        Play.Put(Play.Spawner.cars[2], 2.5f, 3);
        Engine.Frame();
        Assert.Equal(240, PlayerPrefs.GetInt("Cash", 0));
        Assert.False(bike.game_over);
    }
}
