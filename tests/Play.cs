using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a level as the example does, from a clean engine, and finds what it built.</summary>
static class Play
{
    public static void Level(string name, int bike = 0)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Bike_Num", bike);
        Time.timeScale = 1;
        Input.acceleration = Vector3.zero;
        GUI.held = GUI.pressed = false;
        UnityEngine.Random.InitState(1);
        Engine.errors.Clear();
        Levels.Start(name);
    }

    /// <summary>The gameplay level after some seconds of riding bike 0.</summary>
    public static BikeControl Ride(float seconds = 3)
    {
        Level("gameplay");
        Engine.Run(seconds);
        return Get<BikeControl>("Bike0");
    }

    /// <summary>A copy of a prefab beside bike 0, dx across and dz ahead.</summary>
    public static GameObject Put(GameObject prefab, float dx, float dz)
    {
        Vector3 p = Engine.Find("Bike0").transform.position;
        return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(p.x + dx, p.y, p.z + dz), Quaternion.identity);
    }

    public static EnemySpawn Spawner => Get<EnemySpawn>("EnemySpawn");

    public static T Get<T>(string name) where T : Component => Engine.Find(name).GetComponent<T>();

    public static T[] All<T>() where T : Component =>
        Engine.objects.Where(o => o.live && o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

    public static void Click(float x, float y)
    {
        GUI.mouse = new Vector2(x, y);
        GUI.pressed = true;
        Engine.Frame();
    }

    /// <summary>Holds one finger at screen pixel x, y (origin top-left); it lifts on the last frame only when asked.</summary>
    public static void Touch(float x, float y, float seconds, bool lift = true)
    {
        int frames = (int)MathF.Round(seconds / Engine.step);
        for (int i = 0; i < frames; i++)
        {
            Input.touches.Add(new UnityEngine.Touch { position = new Vector2(x, Screen.height - y), phase = i == frames - 1 && lift ? TouchPhase.Ended : i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
            Engine.Frame();
        }
    }

    /// <summary>The lane a car (Opponent_AI or Opponent_AI_Main) steers to, which it keeps private.</summary>
    public static float DesX(Component car) => (float)car.GetType().GetField("des_x", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(car);

    public static void NoErrors() => Assert.Empty(Engine.errors);
}
