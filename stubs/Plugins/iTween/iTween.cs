// Stand-in for the iTween plug-in: tweens of position, scale, rotation, sprite alpha and plain values over simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad, easeInSine, easeOutSine, easeInExpo, easeOutExpo, easeOutElastic, easeOutBounce }
    public enum LoopType { none, loop, pingPong }

    // Every tween not yet disposed, for StopByName.
    static readonly List<iTween> tweens = new List<iTween>();

    public string type;           // "move", "scale", "rotate", "color" or "value"
    public string tweenName;
    public float time = 1f, delay, percentage;
    public bool isLocal, isRunning;
    public EaseType easeType = EaseType.easeOutExpo;
    public LoopType loopType = LoopType.none;
    Hashtable args;
    bool by, reverse, looped, disposed, hasFixedTo;
    float waited, runningTime, fromValue, toValue, value;
    Vector3 from, to, fixedTo;
    List<SpriteRenderer> sprites;
    List<float> startAlphas;

    public static Hashtable Hash(params object[] args)
    {
        // A repeated key keeps its last value here, and an odd count silently drops the final
        // argument, whereas iTween's Hash throws on a repeated key and, for an odd count, logs an
        // error and returns null.
        var h = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
    public static void MoveFrom(GameObject target, Hashtable args) { From(Launch(target, args, "move")); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
    public static void ScaleFrom(GameObject target, Hashtable args) { From(Launch(target, args, "scale")); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate").by = true; }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "color"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in Live()) if (t.gameObject == target) t.Dispose();
    }

    public static void StopByName(string name)
    {
        foreach (iTween t in Live()) if (t.tweenName == name) t.Dispose();
    }

    static iTween[] Live()
    {
        tweens.RemoveAll(t => t == null);
        return tweens.ToArray();
    }

    // Keys are unified to lower case and whole or double numbers become floats, as iTween does.
    static iTween Launch(GameObject target, Hashtable args, string type)
    {
        var clean = new Hashtable();
        foreach (DictionaryEntry e in args)
            clean[e.Key.ToString().ToLower()] = e.Value is int || e.Value is double ? Convert.ToSingle(e.Value) : e.Value;
        iTween t = target.AddComponent<iTween>();
        t.type = type;
        t.args = clean;
        // Only time, delay, islocal, name, easetype and looptype are read into settings here.
        // iTween's speed and ignoretimescale keys are ignored, so every tween lasts its time and
        // follows scaled time.
        if (clean.Contains("time")) t.time = (float)clean["time"];
        if (clean.Contains("delay")) t.delay = (float)clean["delay"];
        if (clean.Contains("islocal")) t.isLocal = (bool)clean["islocal"];
        if (clean.Contains("name")) t.tweenName = (string)clean["name"];
        if (clean.Contains("easetype")) t.easeType = clean["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), (string)clean["easetype"]);
        if (clean.Contains("looptype")) t.loopType = clean["looptype"] is LoopType l ? l : (LoopType)Enum.Parse(typeof(LoopType), (string)clean["looptype"]);
        tweens.Add(t);
        return t;
    }

    // MoveFrom/ScaleFrom: jump to the given values now and tween back to where the object was.
    static void From(iTween t)
    {
        t.fixedTo = t.Get();
        t.hasFixedTo = true;
        t.Set(t.Pick(t.fixedTo));
    }

    Vector3 Get()
    {
        if (type == "move") return isLocal ? transform.localPosition : transform.position;
        if (type == "scale") return transform.localScale;
        return transform.rotation.eulerAngles;
    }

    void Set(Vector3 v)
    {
        if (type == "move") { if (isLocal) transform.localPosition = v; else transform.position = v; }
        else if (type == "scale") transform.localScale = v;
        else transform.rotation = Quaternion.Euler(v);
    }

    // The given x/y/z (or RotateBy's amount in whole turns) applied over v.
    Vector3 Pick(Vector3 v)
    {
        if (by)
        {
            var a = (Vector3)args["amount"];
            return new Vector3(v.x + a.x * 360f, v.y + a.y * 360f, v.z + a.z * 360f);
        }
        // Only separate x, y and z values are taken here. iTween also accepts a whole position,
        // scale or rotation given as a Vector3 or a Transform, and this stub ignores those keys.
        if (args.Contains("x")) v.x = (float)args["x"];
        if (args.Contains("y")) v.y = (float)args["y"];
        if (args.Contains("z")) v.z = (float)args["z"];
        return v;
    }

    void Update()
    {
        if (disposed) return;
        if (!isRunning)
        {
            waited += Time.deltaTime;
            if (waited < delay - 0.0001f) return;
            TweenStart();
        }
        if (reverse ? percentage > 0f : percentage < 1f)
        {
            Apply();
            CallBack("onupdate");
            runningTime += Time.deltaTime;
            percentage = time > 0f ? runningTime / time : 1f;
            if (reverse) percentage = 1f - percentage;
        }
        else TweenComplete();
    }

    void TweenStart()
    {
        isRunning = true;
        CallBack("onstart");
        if (looped) return;
        // A newer tween of the same kind on the same object replaces the running one.
        if (type != "value")
            foreach (iTween t in Live())
                if (t != this && t.gameObject == gameObject && t.type == type && t.isRunning) t.Dispose();
        if (type == "value")
        {
            fromValue = (float)args["from"];
            toValue = (float)args["to"];
        }
        else if (type == "color")
        {
            // Only the alpha key is read here, and only SpriteRenderer colours change. iTween also
            // accepts amount for the target alpha and fades the renderer's material colour.
            toValue = (float)args["alpha"];
            sprites = new List<SpriteRenderer>();
            startAlphas = new List<float>();
            Collect(transform);
        }
        else
        {
            from = Get();
            to = hasFixedTo ? fixedTo : Pick(from);
            if (type == "rotate" && !by)
                to = new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
        }
    }

    // The shortest way round from one angle to another, in degrees.
    static float Turn(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    // FadeTo works on the sprite of the object and of all its children.
    void Collect(Transform t)
    {
        var s = t.GetComponent<SpriteRenderer>();
        if (s != null) { sprites.Add(s); startAlphas.Add(s.color.a); }
        foreach (Transform child in t) Collect(child);
    }

    void Apply()
    {
        float e = percentage >= 1f ? 1f : percentage <= 0f ? 0f : Ease(easeType, percentage);
        if (type == "value") value = fromValue + (toValue - fromValue) * e;
        else if (type == "color")
            for (int i = 0; i < sprites.Count; i++)
            {
                if (sprites[i] == null) continue;
                Color c = sprites[i].color;
                c.a = startAlphas[i] + (toValue - startAlphas[i]) * e;
                sprites[i].color = c;
            }
        else Set(new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e));
    }

    void TweenComplete()
    {
        isRunning = false;
        percentage = percentage > 0.5f ? 1f : 0f;
        Apply();
        if (type == "value") CallBack("onupdate");
        if (loopType == LoopType.none) Dispose();
        else
        {
            if (loopType == LoopType.loop) { percentage = 0f; Apply(); }
            else reverse = !reverse;
            runningTime = 0f;
            waited = 0f;
            looped = true;
        }
        CallBack("oncomplete");
    }

    // Sends the callback named under key to its target (default: the tweened object) with its params;
    // ValueTo's onupdate gets the current value.
    void CallBack(string key)
    {
        if (!args.Contains(key)) return;
        var target = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
        object param = key == "onupdate" && type == "value" ? value : args[key + "params"];
        target.SendMessage((string)args[key], param, SendMessageOptions.DontRequireReceiver);
    }

    void Dispose()
    {
        disposed = true;
        isRunning = false;
        tweens.Remove(this);
        Destroy(this);
    }

    static float Ease(EaseType ease, float v)
    {
        const float halfPi = (float)Math.PI / 2f;
        switch (ease)
        {
            case EaseType.easeInOutQuad: return v < 0.5f ? 2f * v * v : 1f - 2f * (1f - v) * (1f - v);
            case EaseType.easeInSine: return 1f - (float)Math.Cos(v * halfPi);
            case EaseType.easeOutSine: return (float)Math.Sin(v * halfPi);
            case EaseType.easeInExpo: return (float)Math.Pow(2, 10 * (v - 1));
            case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * v);
            case EaseType.easeOutElastic: return (float)(Math.Pow(2, -10 * v) * Math.Sin((v - 0.075f) * 4 * halfPi / 0.3f)) + 1f;
            case EaseType.easeOutBounce:
                if (v < 1f / 2.75f) return 7.5625f * v * v;
                if (v < 2f / 2.75f) { v -= 1.5f / 2.75f; return 7.5625f * v * v + 0.75f; }
                if (v < 2.5f / 2.75f) { v -= 2.25f / 2.75f; return 7.5625f * v * v + 0.9375f; }
                v -= 2.625f / 2.75f; return 7.5625f * v * v + 0.984375f;
            default: return v;
        }
    }
}
