using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the program does, through the same scene builder and host calls.</summary>
static class TestGame
{
    public static string PrefsFile;

    /// <summary>A new program run: the game's statics as a new process has them, PlayerPrefs holding only saved.</summary>
    public static void Boot(params (string key, object value)[] saved)
    {
        foreach (Type type in typeof(Launch).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
        PrefsFile = Path.GetTempFileName();
        EngineHost.Output = null;
        EngineHost.Reset(PrefsFile);
        foreach (var (key, value) in saved)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else PlayerPrefs.SetString(key, (string)value);
        }
        PlayerPrefs.Save();
        GameHost.Start(PrefsFile);
    }

    /// <summary>Boots and waits until the main screen is up.</summary>
    public static void ToMainScreen(params (string key, object value)[] saved)
    {
        Boot(saved);
        GameHost.Wait(0.5f);
    }

    /// <summary>From the main screen, StartGame, with the current map's row of the level table set first.</summary>
    public static void StartRun(int speedUp = 0, int star = 0, int barrier = 0, int car = 0)
    {
        MapData row = Launch.Instance.mapdata[(int)SceneMgr.Instance.GetCurrentLevelMap()];
        row.SpeedUp = speedUp;
        row.Start = star;
        row.Barrier = barrier;
        row.ObstacleCar = car;
        Assert.True(GameHost.Click("StartGame"));
        GameHost.Wait(3.5f);
    }

    public static GameObject Find(string name) => All().FirstOrDefault(go => go.name == name && go.activeInHierarchy);

    public static bool Shown(string name) => Find(name) != null;

    public static string TextOf(Transform parent, string child) => parent.GetComponentsInChildren().First(t => t.name == child).GetComponent<Text>().text;

    static Transform[] GetComponentsInChildren(this Transform t) => new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => t.GetChild(i).GetComponentsInChildren())).ToArray();

    static GameObject[] All() => GameScene.Ui.transform.GetComponentsInChildren().Select(t => t.gameObject).ToArray();

    public static int Count(string line) => EngineHost.Log.Count(l => l == line);

    /// <summary>Puts a copy of a template in the car's way, ahead by the given distance.</summary>
    public static GameObject Ahead(GameObject template, float distance, float x = 0f)
    {
        GameObject go = UnityEngine.Object.Instantiate(template);
        go.transform.position = Player.Instance.transform.position + new Vector3(x, 0f, distance);
        return go;
    }
}
