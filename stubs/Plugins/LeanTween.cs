// Stand-in for the LeanTween tweening plug-in, which no package registry serves: a small working
// replacement with the members that the game calls. Tweens run each frame in scaled game time, from a
// LeanTween component on a "~LeanTween" object kept across level loads.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only two ease types; the plug-in's LeanTweenType has many more, such as the other quad, cubic
/// and elastic eases.
/// </summary>
public enum LeanTweenType { linear, easeOutQuad }

public class LTRect
{
    public Rect rect;
    public float alpha = 1;
    public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}

public class LTDescr
{
    internal LTRect target;
    internal bool isMove, begun;
    internal Vector2 from, to;
    internal float time, passed, delay;
    internal LeanTweenType ease;
    internal Action<object> onComplete;
    internal object onCompleteParam;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }

    internal Vector2 Value
    {
        get { return isMove ? new Vector2(target.rect.x, target.rect.y) : new Vector2(target.alpha, 0); }
        set { if (isMove) { target.rect.x = value.x; target.rect.y = value.y; } else target.alpha = value.x; }
    }

    // Advances by dt; true when done.
    internal bool Advance(float dt)
    {
        if (delay > 0) { delay -= dt; return false; }
        if (!begun) { begun = true; from = Value; }
        passed += dt;
        float t = time <= 0 ? 1 : Mathf.Clamp01(passed / time);
        float e = ease == LeanTweenType.easeOutQuad ? -t * (t - 2) : t;
        Value = new Vector2(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e);
        return t >= 1;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr alpha(LTRect ltRect, float to, float time) { return Add(new LTDescr { target = ltRect, to = new Vector2(to, 0), time = time }); }
    public static LTDescr move(LTRect ltRect, Vector2 to, float time) { return Add(new LTDescr { target = ltRect, to = to, time = time, isMove = true }); }

    static LTDescr Add(LTDescr d)
    {
        if (!runner)
        {
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        runner.tweens.Add(d);
        return d;
    }

    void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
            if (d.Advance(Time.deltaTime))
            {
                tweens.Remove(d);
                if (d.onComplete != null) d.onComplete(d.onCompleteParam);
            }
    }
}
