// Stand-in for the iTween plug-in: Hash and MoveTo, as the scripts call them. A tween is a component on
// its target: after "delay" seconds it sends "onStart" (with "onStartParams") to the target, then moves
// the target's position to the "x" and "y" given over "time" seconds, with the ease named.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    float startTime;
    bool running;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.startTime = Time.time + Number(args, "delay", 0);
    }

    static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    void Update()
    {
        if (Time.time < startTime) return;
        if (!running)
        {
            running = true;
            from = transform.position;
            if (args["onStart"] is string method) gameObject.SendMessage(method, args["onStartParams"]);
        }
        float duration = Number(args, "time", 0);
        float t = duration > 0 ? Math.Min(1f, (Time.time - startTime) / duration) : 1f;
        if ((string)args["easeType"] == "easeInOutSine") t = (1f - (float)Math.Cos(Math.PI * t)) / 2f;
        if (args.ContainsKey("x") || args.ContainsKey("y"))
        {
            var to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), from.z);
            transform.position = from + (to - from) * t;
        }
        if (Time.time - startTime >= duration) enabled = false;
    }
}
