/*
 * Xunit tests of the garage scene: arrow clicks cycle through the bikes, a locked bike is bought
 * with saved cash, and Play, Back or Escape load another level. Screen positions go to Play.Click,
 * which sets GUI.mouse and GUI.pressed and runs one frame. GarageBuyTests.GoToLockedBike restarts
 * the garage with Levels.Start rather than Play.Level, which would delete all PlayerPrefs. That
 * way the cash and locks saved by an earlier gameplay run survive into the purchase step.
 */
using UnityEngine;
using Xunit;

public class GarageTests
{
    [Fact]
    public void ArrowsSwitchBikesAndPlayLoadsTheRide()
    {
        Play.Level("garage");
        // After 1.1 seconds the music plays, and no left arrow is drawn while bike 0 is selected.
        Engine.Run(1.1f);
        Assert.Equal("select bike", Play.Get<AudioSource>("BikeSelect").clip.name);
        Assert.Equal("music", Play.Get<AudioSource>("Music").clip.name);
        Assert.True(Play.Get<AudioSource>("Music").isPlaying);
        Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("button left"));
        // Two right clicks reach bike 2. Bike_Num is 1 after the first click, and after the second
        // the right arrow is gone and the locked2 texture is drawn.
        Play.Click(1183, 400);
        Assert.Equal(1, PlayerPrefs.GetInt("Bike_Num", 0));
        Play.Click(1183, 400);
        Engine.Frame();
        Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("button right"));
        Assert.Contains("texture locked2", GUI.drawn);
        // Four seconds later, bike 2 has slid to x 0.4 and bike 1 is out at x -10.
        Engine.Run(4);
        Assert.Equal(0.4f, Engine.Find("GarageBike2").transform.position.x, 3);
        Assert.Equal(-10f, Engine.Find("GarageBike1").transform.position.x, 3);
        // Stepping back one bike and clicking (1126, 748) draws only the loading texture for a
        // frame. The gameplay level loads half a second later.
        Play.Click(96, 400);
        Play.Click(1126, 748);
        Engine.Frame();
        Assert.Equal(new[] { "texture loading" }, GUI.drawn);
        Engine.Run(0.5f);
        Assert.Equal("gameplay_Harley 2", Engine.loadedLevel);
        Play.NoErrors();
    }
}

public class GarageBuyTests
{
    /// <summary>
    /// Restarts the garage keeping PlayerPrefs and clicks right twice to select bike 2, which
    /// starts locked.
    /// </summary>
    static void GoToLockedBike()
    {
        Levels.Start("garage");
        Engine.Frame();
        Play.Click(1183, 400);
        Play.Click(1183, 400);
    }

    [Fact]
    public void ABikeIsBoughtOnlyWithMoreCashThanItsPriceEarnedInARide()
    {
        // Twenty 100-cash hits in a ride save 2000. Trying to buy bike 2 with that buzzes and
        // leaves it locked.
        Play.Level("gameplay");
        Engine.Run(3);
        GameObject bike = Engine.Find("Bike0");
        for (int hit = 0; hit < 20; hit++)
            bike.SendMessage("CashHandle", 100);
        GoToLockedBike();
        var select = Play.Get<BikeSelect>("BikeSelect");
        Play.Click(1126, 748);
        Assert.Equal("buzz", select.audio.clip.name);
        Assert.Equal(2000, PlayerPrefs.GetInt("Cash", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("BikeLock2", 0));
        // A second ride adds 15 to make 2015, and the purchase then succeeds and leaves 15. That
        // means 2000 was deducted.
        Levels.Start("gameplay");
        Engine.Run(3);
        GameObject.FindWithTag("Player").SendMessage("CashHandle", 15);
        GoToLockedBike();
        Play.Click(1126, 748);
        Assert.Equal(15, PlayerPrefs.GetInt("Cash", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("BikeLock2", 0));
        Assert.Equal("purchase", Play.Get<BikeSelect>("BikeSelect").audio.clip.name);
        Engine.Frame();
        // After the purchase, the play button is drawn and the cash label reads 15.
        Assert.Contains(GUI.drawn, d => d.StartsWith("button play"));
        Assert.Contains("label cash \"15\"", GUI.drawn);
        Play.NoErrors();
    }

    [Fact]
    public void BackAndEscapeLoadTheMenu()
    {
        // The click at (153, 748) in one garage, and Escape in a restarted garage, each load the
        // menu within about half a second.
        Play.Level("garage");
        Play.Click(153, 748);
        Engine.Run(0.5f);
        Assert.Equal("menu", Engine.loadedLevel);
        Levels.Start("garage");
        Input.PressKey(KeyCode.Escape);
        Engine.Run(0.52f);
        Assert.Equal("menu", Engine.loadedLevel);
    }
}
