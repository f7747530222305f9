// The host's part: registers the scenes, starts the game and runs one player command at a time (tap, drag, click, wait, look).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using GAF.Core;
using GAFInternal.Core;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    internal const int Touchables = 8;

    public static void Setup(string persistentDataPath = null)
    {
        Host.Reset();
        Host.SetScreen(1024, 768);
        Host.Language = SystemLanguage.English;
        if (persistentDataPath == null)
        {
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            persistentDataPath = local.Length > 0 ? Path.Combine(local, "ExampleGame") : Path.GetFullPath("Saves");
        }
        Directory.CreateDirectory(persistentDataPath);
        Host.PersistentDataPath = persistentDataPath;

        Host.RegisterScene("BrandScreen", 0, BrandScene.Build);
        Host.RegisterScene("Lobby", 1, LobbyScene.Build);
        GameManager.GetiPhoneType();
        Host.RegisterScene(GameManager.instance.GetMachineScene(), 2, MachineScene.Build);

        Application.LoadLevel(0);
        Host.Step();
    }

    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        string rest = line.Trim().Substring(words[0].Length).Trim();
        float seconds, x, y;
        switch (words[0])
        {
            case "wait":
                if (words.Length != 2 || !Number(words[1], out seconds))
                    return "error: usage: wait SECONDS";
                Host.Run(seconds);
                return "";
            case "tap":
                return Tap(rest);
            case "drag":
                if (words.Length < 4 || !Number(words[words.Length - 2], out x) || !Number(words[words.Length - 1], out y))
                    return "error: usage: drag NAME X Y";
                return Drag(string.Join(" ", words, 1, words.Length - 3), x, y);
            case "click":
                return Click(rest);
            case "look":
                return Look();
            default:
                return "error: unknown command '" + words[0] + "' (wait, tap, drag, click, look)";
        }
    }

    static bool Number(string s, out float value)
    {
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static string Find(string name, out GameObject go)
    {
        go = name.Length > 0 ? GameObject.Find(name) : null;
        if (!go)
            return "error: no active object '" + name + "'";
        if (!Camera.main)
            return "error: no main camera";
        return null;
    }

    static void Frames(Vector3 screen, bool held, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.SetMouse(screen, held);
            Host.Step();
        }
    }

    static string Tap(string name)
    {
        GameObject go;
        string error = Find(name, out go);
        if (error != null)
            return error;
        Vector3 screen = Camera.main.WorldToScreenPoint(go.transform.position);
        Frames(screen, true, 3);
        Frames(screen, false, 3);
        return "";
    }

    static string Drag(string name, float x, float y)
    {
        GameObject go;
        string error = Find(name, out go);
        if (error != null)
            return error;
        Vector3 from = Camera.main.WorldToScreenPoint(go.transform.position);
        Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(x, y, go.transform.position.z));
        Frames(from, true, 2);
        const int steps = 20;
        for (int i = 1; i <= steps; i++)
            Frames(Vector3.Lerp(from, to, (float)i / steps), true, 1);
        Frames(to, false, 3);
        return "";
    }

    static string Click(string name)
    {
        GameObject go = name.Length > 0 ? GameObject.Find(name) : null;
        if (!go)
            return "error: no active object '" + name + "'";
        Button button = go.GetComponent<Button>();
        if (!button)
            return "error: '" + name + "' has no UI Button";
        if (!button.IsActive() || !button.IsInteractable())
            return "error: the button '" + name + "' is disabled";
        button.onClick.Invoke();
        Host.Step();
        return "";
    }

    static string Look()
    {
        StringBuilder text = new StringBuilder("scene: " + Application.loadedLevelName);
        Machine machine = UnityEngine.Object.FindObjectOfType<Machine>();
        if (machine)
            text.Append("\nmachine: " + machine.currMachineStates);
        foreach (Question question in UnityEngine.Object.FindObjectsOfType<Question>())
            text.Append("\nquestion: " + question.name);
        text.Append("\ntouchables:");
        foreach (Collider2D collider in UnityEngine.Object.FindObjectsOfType<Collider2D>())
        {
            Vector3 p = collider.transform.position;
            if (collider.enabled && collider.gameObject.layer == Touchables)
                text.Append(string.Format(CultureInfo.InvariantCulture, "\n  {0} ({1:0.##}, {2:0.##})", collider.name, p.x, p.y));
        }
        text.Append("\nbuttons:");
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            if (button.IsActive() && button.IsInteractable())
                text.Append("\n  " + button.name);
        return text.ToString();
    }

    // Scene building helpers: an object at a local position, a blank sprite, a touchable box, a GAF clip.
    internal static GameObject Obj(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    internal static GameObject SpriteObject(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = Obj(name, parent, x, y, z);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    internal static GameObject Touchable(string name, Transform parent, float x, float y, float width, float height)
    {
        GameObject go = Obj(name, parent, x, y, 0);
        go.layer = Touchables;
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    // Sequences as name, frame count pairs, in the order the scripts' sequence indices expect.
    internal static T Clip<T>(GameObject go, string wrapMode, params object[] sequences) where T : GAFClip
    {
        T clip = go.AddComponent<T>();
        clip.wrapMode = (GAFWrapMode)Enum.Parse(typeof(GAFWrapMode), wrapMode);
        for (int i = 0; i + 1 < sequences.Length; i += 2)
            clip.sequences.Add(new GAFSequence { name = (string)sequences[i], frames = (int)sequences[i + 1] });
        return clip;
    }
}
