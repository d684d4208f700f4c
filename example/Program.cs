// The example host: it plays Unity's part for the game's scripts on the stand-in engine. It loads the
// first scene (GWBMainMenu, or the one named on the command line), then reads what a player does from
// standard input, one command a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "commands: click Class.Method [text] | wait SECONDS | touch OBJECT TAG [N] | key Escape | load SCENE | show";

    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "GWBMainMenu");
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !Do(line.Trim()))
            {
                Console.WriteLine(Usage);
            }
        }
    }

    /// <summary>Carries out one command; false when it is not one that the host knows.</summary>
    static bool Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int n = 1;
        switch (w[0])
        {
            case "click" when w.Length > 1 && w[1].Contains('.'):
                string[] target = w[1].Split('.');
                return Click(target[0], target[1], string.Join(" ", w.Skip(2)));
            case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return true;
            case "touch" when w.Length == 3 || (w.Length == 4 && int.TryParse(w[3], out n)):
                return Touch(w[1], w[2], n);
            case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode key):
                Engine.Hold(key);
                Engine.Frame();
                return true;
            case "load" when w.Length == 2 && Engine.Scenes.ContainsKey(w[1]):
                SceneManager.LoadScene(w[1]);
                Engine.Frame();
                return true;
            case "show" when w.Length == 1:
                Show();
                return true;
        }
        return false;
    }

    /// <summary>A tap on the button wired to a public handler of the first active component of that class.</summary>
    static bool Click(string className, string method, string text)
    {
        Type type = typeof(GWBGlobal).Assembly.GetType(className);
        MethodInfo handler = type?.GetMethod(method);
        Component target = type == null ? null : Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        if (handler == null || target == null)
        {
            return false;
        }
        handler.Invoke(target, handler.GetParameters().Length == 1 ? new object[] { text } : null);
        return true;
    }

    /// <summary>The trigger contacts that the physics would report: the named object touches n new objects tagged tag.</summary>
    public static bool Touch(string objectName, string tag, int n = 1)
    {
        GameObject toucher = GameObject.Find(objectName);
        if (toucher == null)
        {
            return false;
        }
        for (int i = 0; i < n; i++)
        {
            GameObject touched = new GameObject(tag, typeof(Collider)) { tag = tag };
            toucher.SendMessage("OnTriggerEnter", touched.GetComponent<Collider>());
        }
        return true;
    }

    /// <summary>Prints each active object that shows a text, an image, a sprite, a texture, a camera view or a pulse.</summary>
    static void Show()
    {
        Console.WriteLine("-- " + SceneManager.GetActiveScene().name);
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            Text text = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            Renderer renderer = g.GetComponent<Renderer>();
            Camera cam = g.GetComponent<Camera>();
            Vector3 p = g.transform.position;
            string shown = text != null ? "\"" + text.text + "\""
                : image != null ? "image" + (image.sprite != null ? " " + image.sprite.name : "") + " fill " + F(image.fillAmount)
                : sprite != null ? "sprite " + sprite.sprite?.name
                : renderer != null ? "texture " + renderer.material.mainTexture?.name
                : cam != null ? "camera at (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ") size " + F(cam.orthographicSize)
                : g.transform.localScale.x != 1f ? "scale " + F(g.transform.localScale.x)
                : null;
            if (shown != null)
            {
                Console.WriteLine(g.name + ": " + shown);
            }
        }
    }

    static string F(float f) => f.ToString("0.00", CultureInfo.InvariantCulture);
}
