using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine, EventCenter, GameDataControl and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the example's host and keeps what it printed.</summary>
static class Play
{
    static StringWriter log = new StringWriter();

    public static string Bean(int id, double weight, int status) =>
        FormattableString.Invariant($"{{\"id\":{id},\"currentWeight\":{weight},\"weightLimit\":5,\"status\":{status},\"desc\":\"\"}}");

    /// <summary>Home data; by default chickens 1 normal, 2 sick and 3 grown to its limit.</summary>
    public static string Home(int shit = 2, int feed = 1000, bool guide = false, int count = 3, int limit = 5, string chickens = null) =>
        "{\"animalList\":[" + (chickens ?? Bean(1, 0.5, 1) + "," + Bean(2, 1.2, 2) + "," + Bean(3, 5, 4)) +
        "],\"cage\":{\"wdId\":7,\"animalCount\":" + count + ",\"animalLimit\":" + limit +
        ",\"nextAnimalLimit\":10,\"withdrawCash\":30,\"nextWithdrawCash\":50},\"dailyClockInProgressData\":{\"current\":2,\"max\":10},\"shitCount\":" +
        shit + ",\"feedStat\":" + feed + ",\"currentTaskNum\":1,\"targetTaskNum\":3,\"newUserGuide\":" + (guide ? "true" : "false") + "}";

    /// <summary>A fresh phone: no saved settings, no cooldown, no screen manager, seeded rolls; then, given home
    /// data, the native answer to Loading and the game scene.</summary>
    public static void Start(string home, int seed = 1, bool android = true)
    {
        Console.SetOut(log = new StringWriter());
        PlayerPrefs.DeleteAll();
        GameDataControl.CreateInstance().GetCdTime = 60;
        UnityEngine.Random.InitState(seed);
        Host.Start(android ? Host.PrintCall : null);
        // A fresh phone has no screen manager yet: the one a test before made stops and is dropped.
        FieldInfo manager = typeof(AdaptationManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
        (manager.GetValue(null) as AdaptationManager)?.gameObject.SetActive(false);
        manager.SetValue(null, null);
        if (home != null) Run("Loading loadHomeSuccess " + home, "wait 1");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    /// <summary>What the game printed since the last call.</summary>
    public static string Log()
    {
        string printed = log.ToString();
        log.GetStringBuilder().Clear();
        return printed;
    }

    public static int Count(string text, string part) => text.Split(part).Length - 1;
    public static GameObject Find(string path) => GameObject.Find(path);
    public static string Text(string path) => Find(path).GetComponent<Text>().text;
    public static float Alpha(int chicken, string button) => Find($"Chicken00{chicken}/Chicken/StatusPos/{button}").GetComponent<CanvasGroup>().alpha;
    public static ChickenBean Chicken(int id) => GameDataControl.CreateInstance().GetChickenData(id);
    public static GameDataControl Data => GameDataControl.CreateInstance();
}
