using UnityEngine;
using Xunit;

public class GarageTests
{
    [Fact]
    public void ArrowsSwitchBikesAndPlayLoadsTheRide()
    {
        Play.Level("garage");
        Engine.Run(1.1f);
        Assert.Equal("select bike", Play.Get<AudioSource>("BikeSelect").clip.name);
        Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("button left"));
        Play.Click(1183, 400);
        Assert.Equal(1, PlayerPrefs.GetInt("Bike_Num", 0));
        Play.Click(1183, 400);
        Engine.Frame();
        Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("button right"));
        Assert.Contains("texture locked2", GUI.drawn);
        Engine.Run(4);
        Assert.Equal(0.4f, Engine.Find("GarageBike2").transform.position.x, 3);
        Assert.Equal(-10f, Engine.Find("GarageBike1").transform.position.x, 3);
        Play.Click(96, 400);
        Play.Click(1126, 748);
        Engine.Frame();
        Assert.Equal(new[] { "texture loading" }, GUI.drawn);
        Engine.Run(0.5f);
        Assert.Equal("gameplay_Harley 2", Engine.loadedLevel);
        Play.NoErrors();
    }
}
