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
    /// <summary>
    /// This is the layer number Touchable sets and Look filters on. MachineScene keeps its own
    /// constant of the same value.
    /// </summary>
    internal const int Touchables = 8;

    // firstScene: a scene opened by name once the brand screen has started the game, as a deep link opens one (e.g. "DeepLinking").
    public static void Setup(string persistentDataPath = null, string firstScene = null)
    {
        // Each call resets the host, fixes a 1024x768 screen and English, then registers all four
        // scenes by name and build index.
        Host.Reset();
        Host.SetScreen(1024, 768);
        Host.Language = SystemLanguage.English;
        if (persistentDataPath == null)
        {
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            // If the system reports no local application-data folder, this falls back to the temp
            // folder, giving for example "<temp>/ExampleGame".
            persistentDataPath = Path.Combine(local.Length > 0 ? local : Path.GetTempPath(), "ExampleGame");
        }
        Directory.CreateDirectory(persistentDataPath);
        Host.PersistentDataPath = persistentDataPath;

        Host.RegisterScene("BrandScreen", 0, BrandScene.Build);
        Host.RegisterScene("Lobby", 1, LobbyScene.Build);
        // This runs before GameManager.instance is asked for the machine scene's name, which is
        // registered as index 2.
        GameManager.GetiPhoneType();
        Host.RegisterScene(GameManager.instance.GetMachineScene(), 2, MachineScene.Build);
        Host.RegisterScene("DeepLinking", 3, DeepLinkingScene.Build);

        Application.LoadLevel(0);
        // One step lets the brand screen start before any deep-linked scene is loaded by name on
        // top of it.
        Host.Step();
        if (firstScene != null)
        {
            Application.LoadLevel(firstScene);
            Host.Step();
        }
    }

    /// <summary>
    /// The first word picks the command. The result is "" on success, an "error: ..." line, or
    /// Look's report, and a blank line returns "" without running anything.
    /// </summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        // The trimmed line begins with the first word, so cutting off its length leaves the name
        // with its inner spacing. For example, "tap  Box1 " gives "Box1".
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
                // The last two words are the target and everything between them is the name,
                // rejoined with single spaces. For example, "drag More Apps 1 2" gives the name
                // "More Apps" and the target (1, 2).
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
        // Invariant culture makes "0.5" parse the same on every locale.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // The active object of that name and its point on the screen, or the error line.
    static string Find(string name, out GameObject go, out Vector3 screen)
    {
        // An empty name never reaches GameObject.Find, which finds only active objects. The name
        // must be on screen through the main camera, or an error line comes back.
        go = name.Length > 0 ? GameObject.Find(name) : null;
        screen = Vector3.zero;
        if (!go)
            return "error: no active object '" + name + "'";
        if (!Camera.main)
            return "error: no main camera";
        screen = Camera.main.WorldToScreenPoint(go.transform.position);
        if (!OnScreen(screen))
            return "error: '" + name + "' is off screen";
        return null;
    }

    static void Frames(Vector3 screen, bool held, int count)
    {
        // Each pass sets the pointer and its held state, then advances the host by exactly one
        // frame.
        for (int i = 0; i < count; i++)
        {
            Host.SetMouse(screen, held);
            Host.Step();
        }
    }

    static bool OnScreen(Vector3 screen)
    {
        // The bounds are inclusive, so a point exactly on the edge, such as x 1024, counts as on
        // screen.
        return screen.x >= 0 && screen.x <= Screen.width && screen.y >= 0 && screen.y <= Screen.height;
    }

    static string Tap(string name)
    {
        GameObject go;
        Vector3 screen;
        string error = Find(name, out go, out screen);
        if (error != null)
            return error;
        // Three held frames then three released frames at the same point make one press and
        // release.
        Frames(screen, true, 3);
        Frames(screen, false, 3);
        return "";
    }

    static string Drag(string name, float x, float y)
    {
        GameObject go;
        Vector3 from;
        string error = Find(name, out go, out from);
        if (error != null)
            return error;
        // The target keeps the object's own z, so only x and y move.
        Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(x, y, go.transform.position.z));
        Frames(from, true, 2);
        const int steps = 20;
        // Step 1 is 1/20 of the way and step 20 lands exactly on the target, so the drag is 2 + 20
        // + 3 = 25 frames.
        for (int i = 1; i <= steps; i++)
            Frames(Vector3.Lerp(from, to, (float)i / steps), true, 1);
        Frames(to, false, 3);
        return "";
    }

    static string Click(string name)
    {
        // Unlike tap and drag, a click needs no camera or screen position; it calls the UI
        // button's onClick directly, then steps one frame.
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
        if (Camera.main)
            text.Append(string.Format(CultureInfo.InvariantCulture, " (camera: {0} at {1:0.##}, {2:0.##})", Camera.main.name, Camera.main.transform.position.x, Camera.main.transform.position.y));
        text.Append("\nsessions: " + PlayerPrefs.GetInt("sessionsCounter"));
        // The machine line appears only while some Machine component exists.
        Machine machine = UnityEngine.Object.FindObjectOfType<Machine>();
        if (machine)
            text.Append("\nmachine: " + machine.currMachineStates);
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (source.isPlaying && source.clip != null)
                text.Append("\nplaying: " + source.clip.name + (source.mute ? " (muted)" : ""));
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (source.lastOneShot != null)
                text.Append("\nlast sound: " + source.lastOneShot.name);
        foreach (Question question in UnityEngine.Object.FindObjectsOfType<Question>())
            text.Append("\nquestion: " + question.name);
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
            if (image.GetComponentInParent<CanvasGroup>())
                text.Append("\nmessage: " + image.name);
        text.Append("\ntouchables:");
        var shown = new System.Collections.Generic.HashSet<GameObject>();
        foreach (Collider2D collider in UnityEngine.Object.FindObjectsOfType<Collider2D>())
            if (collider.enabled && collider.gameObject.layer == Touchables && shown.Add(collider.gameObject))
            {
                Vector3 p = collider.transform.position;
                bool seen = Camera.main && OnScreen(Camera.main.WorldToScreenPoint(p));
                text.Append(string.Format(CultureInfo.InvariantCulture, "\n  {0} ({1:0.##}, {2:0.##}){3}", collider.name, p.x, p.y, seen ? "" : " off screen"));
            }
        text.Append("\nbuttons:");
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            if (button.IsActive() && button.IsInteractable())
                text.Append("\n  " + button.name);
        return text.ToString();
    }

    // Scene building helpers: an object at a local position, a sprite object, a touchable box, a blank sprite, a GAF clip.
    internal static GameObject Obj(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local position set next relative to the parent; a null parent
        // makes a root object.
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
        // Touchables always start at local z 0; callers that need depth move the transform
        // afterwards.
        GameObject go = Obj(name, parent, x, y, 0);
        go.layer = Touchables;
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    // The scene's orthographic camera, tagged MainCamera.
    internal static GameObject MainCamera(string name, Transform parent, float y, float size)
    {
        GameObject cam = Obj(name, parent, 0, y, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = size;
        return cam;
    }

    // A blank sprite of that name.
    internal static Sprite Named(string name)
    {
        // The 1x1 texture carries the name, with a centred pivot and 1 pixel per unit.
        return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 1);
    }

    // Sequences as name, frame count pairs, in the order the scripts' sequence indices expect.
    internal static T Clip<T>(GameObject go, string wrapMode, params object[] sequences) where T : GAFClip
    {
        T clip = go.AddComponent<T>();
        // Enum.Parse throws on an unknown wrap-mode name.
        clip.wrapMode = (GAFWrapMode)Enum.Parse(typeof(GAFWrapMode), wrapMode);
        // Arguments are read in name and frame pairs, and a trailing unpaired argument is ignored.
        // The frame count must be a boxed int, because (int) unboxing fails on any other type.
        for (int i = 0; i + 1 < sequences.Length; i += 2)
            clip.sequences.Add(new GAFSequence { name = (string)sequences[i], frames = (int)sequences[i + 1] });
        return clip;
    }
}
