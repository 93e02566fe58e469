// Stand-in for the iTween animation library: RotateTo turns an object to the given angles over
// "time" seconds, linearly; a new RotateTo on the same object takes over from the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    static float Arg(Hashtable args, string key, float fallback) =>
        args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        Vector3 now = target.transform.eulerAngles;
        tween.from = now;
        tween.to = new Vector3(Arg(args, "x", now.x), Arg(args, "y", now.y), Arg(args, "z", now.z));
        tween.duration = Arg(args, "time", 1f);
        tween.elapsed = 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        transform.eulerAngles = new Vector3(
            from.x + Mathf.DeltaAngle(from.x, to.x) * t,
            from.y + Mathf.DeltaAngle(from.y, to.y) * t,
            from.z + Mathf.DeltaAngle(from.z, to.z) * t);
    }
}
