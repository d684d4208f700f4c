using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes from fresh saved prefs and statics, and reads what they show.</summary>
static class Game
{
    static Game() => Scenes.Register();

    public static void Reset()
    {
        PlayerPrefs.DeleteAll();
        Engine.Output.Clear();
        GlobalValue.VideoAppear = 1;
        GWBGlobal.Alliance = GWBGlobal.Enemy = 0;
        itemAbsorb.doubleCoin = false;
        itemAbsorb.cointimer = 0;
        Controller.iMagnet = Controller.iFly = Controller.iPlane = Controller.doubleJump = false;
        Controller.cM = Controller.cF = Controller.cJ = 0;
        GameControll.pause = false;
    }

    /// <summary>Loads the scene and runs its first frame, where Start runs.</summary>
    public static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    public static void Start(string scene)
    {
        Reset();
        Load(scene);
    }

    public static GameObject Obj(string name) => Engine.Objects.First(g => g.name == name);

    public static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();

    public static T Find<T>() where T : Component => Engine.Objects.Select(g => g.GetComponent<T>()).First(c => c != null);

    public static string Text(string name) => Get<Text>(name).text;

    public static bool Active(string name) => Obj(name).activeInHierarchy;

    public static bool Said(string line) => Engine.Output.Contains(line);
}
