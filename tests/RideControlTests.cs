/*
 * Xunit tests of gameplay control flow: which bike and cameras go live, pausing and resuming by
 * Escape or buttons, leaving the pause by menu or retry, the game-over panel, and the help prompt.
 * They start from Play.Level or Play.Ride and drive input through Input.PressKey and Play.Click.
 * Assertions read GameControl, the ad banner flag and the GUI draw list recorded for each frame.
 */
using UnityEngine;
using Xunit;

public class RideControlTests
{
    [Fact]
    public void TheChosenBikeGoesLiveAndTheCamerasFollowIt()
    {
        // With Bike_Num 1, Bike1 goes live and Bike0 stays inactive. Both cameras follow Bike1,
        // and no banner shows.
        Play.Level("gameplay", 1);
        Engine.Run(2);
        GameObject bike = Engine.Find("Bike1");
        Assert.True(bike.active);
        Assert.False(Engine.Find("Bike0").active);
        Assert.False(AdsManager.SharedObject().bannerShown);
        var follow = Play.Get<SmoothFollow>("Main Camera");
        Assert.Same(bike.transform, follow.target);
        Assert.Same(bike.transform, Play.Get<SmoothFollow_Cam2>("Camera2").target);
        Vector3 cam = follow.transform.position, p = bike.transform.position;
        // The main camera stays 2 above the bike and behind it, at a follow distance between 4 and
        // 6.
        Assert.Equal(p.y + 2, cam.y, 1);
        Assert.True(cam.z < p.z && follow.distance < 6 && follow.distance > 4);
        // It looks down at the bike, then 10 degrees up.
        Assert.Equal(System.MathF.Atan2(cam.y - p.y, p.z - cam.z) * Mathf.Rad2Deg - 10, follow.transform.eulerAngles.x, 1);
        // Play.Level cleared the cash, so the label reads 0.
        Assert.Contains("label cash \"0\"", GUI.drawn);
        Play.NoErrors();
    }

    [Fact]
    public void EscapeAndThePauseButtonPauseAndResume()
    {
        Play.Level("gameplay");
        Engine.Run(1);
        var control = Play.Get<GameControl>("GameController");
        // Escape pauses on the next frame, setting time scale 0 and showing the banner. The
        // pause_bg texture appears in the draw list on the frame after that.
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(control.pause_);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AdsManager.SharedObject().bannerShown);
        Engine.Frame();
        Assert.Contains("texture pause_bg", GUI.drawn);
        // A second of engine time while paused leaves the bike's z unchanged.
        float z = Engine.Find("Bike0").transform.position.z;
        Engine.Run(1);
        Assert.Equal(z, Engine.Find("Bike0").transform.position.z);
        // Escape again restores time scale 1. The click at (1215, 146) pauses again, and (1001,
        // 513) resumes with the banner hidden.
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        Play.Click(1215, 146);
        Assert.True(control.pause_);
        Play.Click(1001, 513);
        Assert.False(control.pause_);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AdsManager.SharedObject().bannerShown);
    }

    [Fact]
    public void MenuAndRetryLeaveThePauseWithTimeRunning()
    {
        Play.Level("gameplay");
        Engine.Run(1);
        // From the pause, (639, 513) reloads the ride unpaused at time scale 1. After a new pause,
        // (277, 513) loads the menu with time scale 1 and the banner hidden.
        Play.Click(1215, 146);
        Play.Click(639, 513);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("gameplay_Harley 2", Engine.loadedLevel);
        Assert.False(Play.Get<GameControl>("GameController").pause_);
        Engine.Run(0.1f);
        Play.Click(1215, 146);
        Play.Click(277, 513);
        Assert.Equal("menu", Engine.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AdsManager.SharedObject().bannerShown);
    }

    [Fact]
    public void GameOverShowsTheDistanceAndTheBestWithMenuAndRetry()
    {
        Play.Level("gameplay");
        // HighScore is set after Play.Level has cleared the prefs, so the panel shows 7 km as the
        // best.
        PlayerPrefs.SetFloat("HighScore", 7);
        Engine.Run(1);
        // Distance is z over 200, so z 1000 shows 5 km.
        Engine.Find("Bike0").transform.position = new Vector3(2, Levels.RoadY, 1000);
        var control = Play.Get<GameControl>("GameController");
        // gameOver is set directly, so the panel draws without a crash. The panel hides the cash
        // label, and Escape does not pause it.
        control.gameOver = true;
        Engine.Frame();
        Assert.Contains("texture gameover_bg", GUI.drawn);
        Assert.Contains("label text \"5 km\"", GUI.drawn);
        Assert.Contains("label text \"7 km\"", GUI.drawn);
        Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("label cash"));
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.False(control.pause_);
        // On the panel, (833, 543) reloads the ride. On a fresh panel, (446, 543) loads the menu.
        Play.Click(833, 543);
        Assert.Equal("gameplay_Harley 2", Engine.loadedLevel);
        Engine.Frame();
        Play.Get<GameControl>("GameController").gameOver = true;
        Engine.Frame();
        Play.Click(446, 543);
        Assert.Equal("menu", Engine.loadedLevel);
    }

    [Fact]
    public void TheHelpBlinksFromEightSecondsUntilTheFirstHundredCashHit()
    {
        // At 7.9 seconds no help is drawn. By 8.1 both help and help_1 are drawn, and a second
        // later help is not drawn.
        BikeControl bike = Play.Ride(7.9f);
        Assert.DoesNotContain("texture help", GUI.drawn);
        Engine.Run(0.2f);
        Assert.Contains("texture help", GUI.drawn);
        Assert.Contains("texture help_1", GUI.drawn);
        Engine.Run(1);
        Assert.DoesNotContain("texture help", GUI.drawn);
        // Punching a rival 1 across pays 100 and sets Help to 1. Help is then not drawn for 10
        // seconds, nor in a newly loaded ride.
        Play.Put(Play.Spawner.enemyBikes[0], 1, 0);
        Engine.Frame();
        bike.gameObject.SendMessage("HitEnemyRight");
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Help", 0));
        NeverDrawsHelp();
        // A later ride starts with Help 1.
        Engine.Load("gameplay_Harley 2");
        NeverDrawsHelp();
    }

    /// <summary>
    /// Steps frames through 10 seconds of engine time and checks every frame's draw list.
    /// </summary>
    static void NeverDrawsHelp()
    {
        for (double t = Engine.time + 10; Engine.time < t; Engine.Frame())
            Assert.DoesNotContain("texture help", GUI.drawn);
    }
}
