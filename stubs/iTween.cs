// Stand-in for iTween: MoveTo with the keys that the scripts pass, moving a frame at a time in
// scaled time, then sending oncomplete. Written from the scripts' calls; not iTween's code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutElastic }

    Hashtable args;
    float elapsed;
    bool moving;
    Vector3 start;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    // A new move on an object replaces the one still running on it.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.args = args;
        tween.elapsed = 0;
        tween.moving = false;
    }

    float Get(string key, float otherwise) { return args.Contains(key) ? (float)args[key] : otherwise; }

    void Update()
    {
        if (args == null) return;
        elapsed += Time.deltaTime;
        float delay = Get("delay", 0), time = Get("time", 1);
        if (elapsed < delay) return;
        bool local = args.Contains("islocal") && (bool)args["islocal"];
        if (!moving) { start = local ? transform.localPosition : transform.position; moving = true; }
        Vector3 end = new Vector3(Get("x", start.x), Get("y", start.y), start.z);
        float t = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
        Vector3 position = start + (end - start) * Ease(t);
        if (local) transform.localPosition = position; else transform.position = position;
        if (t < 1) return;
        Hashtable done = args;
        args = null;
        if (done.Contains("oncomplete"))
            ((GameObject)done["oncompletetarget"] ?? gameObject).SendMessage((string)done["oncomplete"]);
    }

    float Ease(float t)
    {
        if (!args.Contains("easetype") || (EaseType)args["easetype"] == EaseType.linear || t == 0 || t == 1) return t;
        // Penner's easeOutElastic: overshoots the end, then settles on it.
        return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
    }
}
