/*
 * Base for the xUnit test classes. Its constructor resets the statics that tests change, loads an
 * empty level and points Console at a buffer; Logged hands back what was written since and empties
 * it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty level with fresh shared statics and reads what the game logs.
public abstract class EngineTest
{
    protected readonly StringWriter log = new StringWriter();

    protected EngineTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Engine.quit = false;
        Input.acceleration = Vector3.zero;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Engine.levels["empty"] = () => { };
        Engine.Load("empty");
        Console.SetOut(log);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    protected static GameObject[] Named(string name)
    {
        // Unlike GameObject.Find, returns every match in the level, inactive ones too.
        return Engine.objects.Where(o => o.name == name).ToArray();
    }

    protected string Logged()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }
}
