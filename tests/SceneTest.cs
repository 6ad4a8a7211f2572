/*
 * Base class for the scene tests. Each instance points the saved data at its own temporary file,
 * captures console output, then rebuilds the scene; the helpers drive the game through clicks, key
 * presses and simulated time, and read back what the scene shows. Time moves only through
 * Host.Advance, so each action is followed by one frame of 1/60 s for it to take effect.
 */
using System;
using System.IO;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh with its own saved data and plays the example's scene.
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// A new GUID per instance, so no two test instances share a saved-data file.
    /// </summary>
    readonly string m_prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    readonly TextWriter m_console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected SceneTest()
    {
        // Set before Restart, so the first build already uses this test's file.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", m_prefs);
        Console.SetOut(Output);
        Restart();
    }

    public void Dispose()
    {
        Console.SetOut(m_console);
        File.Delete(m_prefs);
    }

    // A new start of the program, on the data saved so far: the game's statics start afresh too.
    protected static void Restart()
    {
        // Singleton creates a new T whenever m_instance is null, so clearing these gives a fresh
        // GameManager and an empty asset cache on next use.
        SetStatic(typeof(Util.Singleton<GameManager>), "m_instance", null);
        SetStatic(typeof(Util.Singleton<Engine.AssetLoadManager>), "m_instance", null);
        SetStatic(typeof(GameObjView), "m_adInd", 0);
        MainScene.Build();
        // One frame, so the rebuilt scene has run before the test acts on it.
        Wait(1f / 60);
    }

    static void SetStatic(Type type, string name, object value)
    {
        type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    protected static void Wait(float seconds)
    {
        Host.Advance(seconds);
    }

    protected static void Click(string name, string method)
    {
        // A false result fails the test, with the object's name as the message.
        Assert.True(MainScene.Click(name, method), name);
        Wait(1f / 60);
    }

    protected static void Escape()
    {
        Host.PressKey(KeyCode.Escape);
        Wait(1f / 60);
    }

    protected static GameObject Find(string name)
    {
        return MainScene.Find(name);
    }

    protected static bool Shown(string name)
    {
        GameObject go = Find(name);
        return go != null && go.activeSelf;
    }

    protected static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static string SpriteOf(string name)
    {
        return Find(name).GetComponent<Image>().sprite.name;
    }

    protected static string Clip(string name = "RoleAni[2]")
    {
        return Find(name).GetComponent<SkeletonAnimation>().AnimationName;
    }

    protected static UserInfo User
    {
        get { return GameManager.Instance.m_UserInfo; }
    }

    protected static float Ring
    {
        get { return Find("RunBg").transform.localRotation.eulerAngles.z; }
    }

    // Lets the game run until done holds, a minute at the most.
    protected static void WaitFor(Func<bool> done)
    {
        // 3600 frames of 1/60 s make 60 seconds; if done never holds, this returns quietly, so the
        // caller's asserts must catch it.
        for (int i = 0; i < 3600 && !done(); i++)
        {
            Wait(1f / 60);
        }
    }

    protected static void Play(int mission)
    {
        // Marks the mission unlocked (1) first, so any mission can be played whatever the saved
        // progress.
        User.MissData[mission] = 1;
        User.MissonInd = mission;
        Click("MainMenuView", "clickGame");
    }

    // Mission 2: jump the spike at 120 on the first lap, meet it again on the second at 87%.
    protected static void DieAfterHalf()
    {
        Play(2);
        WaitFor(() => Ring >= 95);
        Touch();
        WaitFor(() => Shown("SaveView"));
        Wait(0.1f);
    }

    protected static TrapView MakeTrap(int kind, params string[] options)
    {
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/MainGame/Trap" + kind));
        TrapData data = new TrapData { ind = kind };
        foreach (string option in options)
        {
            // Splits each "letter:value" option the way parseMission does, so the trap gets the
            // same TrapData a mission string would give it.
            data.vals.Add(new TrapInerData { ind = option.Split(':')[0], val = option.Split(':')[1] });
        }
        go.GetComponent<TrapView>().m_data = data;
        Wait(1f / 60);
        return go.GetComponent<TrapView>();
    }

    protected static void Touch()
    {
        Click("GameLevelView1", "OnTouchEnter");
    }

    protected int Count(string text)
    {
        // The number of pieces minus one is the number of occurrences; for example, "ab-ab" split
        // on "ab" gives three pieces, so the count is 2.
        return Output.ToString().Split(text).Length - 1;
    }
}
