// Stand-in for iTween (MoveTo/ScaleTo by hashtable): a component on the target that tweens it over frames, sends onComplete by name and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutSine, easeOutBack, linear }

    bool scale;                 // ScaleTo (local scale) or MoveTo (world position)
    Vector3 from, to;
    float time, elapsed;
    EaseType easeType;
    string onComplete;
    GameObject onCompleteTarget;

    // Keys are matched without case, as iTween does.
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, false, (Vector3)args["position"], args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, true, (Vector3)args["scale"], args);
    }

    static void Launch(GameObject target, bool scale, Vector3 to, Hashtable args)
    {
        // A new tween of the same kind replaces a running one, as in iTween.
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.scale == scale) { running.enabled = false; Destroy(running); }
        iTween t = target.AddComponent<iTween>();
        t.scale = scale;
        t.to = to;
        t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        t.easeType = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
        t.onComplete = args["onComplete"] as string;
        t.onCompleteTarget = args["onCompleteTarget"] as GameObject ?? target;
        t.from = scale ? target.transform.localScale : target.transform.position;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Vector3 v = from + (to - from) * Ease(p);
        if (scale) transform.localScale = v; else transform.position = v;
        if (p < 1f) return;
        Destroy(this);
        if (onComplete != null && onCompleteTarget != null)
            onCompleteTarget.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case EaseType.easeOutBack: t -= 1f; return t * t * (2.70158f * t + 1.70158f) + 1f;
            default: return t;
        }
    }
}
