// Stand-in for the GoKit tween library: Go.to moves named float, Color and Vector3 fields or properties of
// a target from their values at the tween's first frame to the end values, advanced by the engine's frame
// tick in scaled time (linear ease) after the delay, repeated for the iterations (-1: forever), then onComplete.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// GoKit defines many ease types; this stub defines Linear alone.
/// </summary>
public enum GoEaseType { Linear }

public static class Go
{
    internal static List<GoTween> tweens = new List<GoTween>();

    static Go() { Host.frameTick += update; }

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        var tween = new GoTween(target, duration, config);
        tweens.Add(tween);
        return tween;
    }

    public static void killAllTweensWithTarget(object target)
    {
        tweens.RemoveAll(t => t.target == target);
    }

    static void update()
    {
        foreach (var t in tweens.ToArray())
            if (tweens.Contains(t))
            {
                try { t.update(Time.deltaTime); }
                catch (System.Exception e) { tweens.Remove(t); Debug.LogException(e); }
            }
    }
}

public abstract class AbstractGoTween
{
    public void destroy() { Go.tweens.Remove((GoTween)this); }
}

public class GoTween : AbstractGoTween
{
    internal readonly object target;
    readonly float duration;
    readonly GoTweenConfig config;
    object[] from, to;
    float elapsed, delayed;
    int iteration;

    internal GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        this.config = config;
    }

    internal void update(float deltaTime)
    {
        if (target is UnityEngine.Object o && o == null) { destroy(); return; }
        var props = config.props;
        if (from == null)
        {
            from = new object[props.Count];
            to = new object[props.Count];
            for (int i = 0; i < props.Count; i++)
            {
                from[i] = get(props[i].name);
                to[i] = props[i].isRelative ? (Vector3)from[i] + (Vector3)props[i].value : props[i].value;
            }
        }
        if (delayed < config.delay)
        {
            delayed += deltaTime;
            return;
        }
        elapsed += deltaTime;
        if (elapsed >= duration)
        {
            if (config.iterations < 0 || ++iteration < config.iterations) elapsed -= duration;
            else
            {
                apply(1f);
                destroy();
                if (config.onCompleteAction != null) config.onCompleteAction(this);
                return;
            }
        }
        apply(elapsed / duration);
    }

    void apply(float t)
    {
        for (int i = 0; i < from.Length; i++)
        {
            object a = from[i], b = to[i], v;
            if (a is float f) v = f + ((float)b - f) * t;
            else if (a is Color c) v = Color.Lerp(c, (Color)b, t);
            else v = (Vector3)a + ((Vector3)b - (Vector3)a) * t;
            set(config.props[i].name, v);
        }
    }

    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    object get(string name)
    {
        var p = target.GetType().GetProperty(name, Flags);
        return p != null ? p.GetValue(target) : target.GetType().GetField(name, Flags).GetValue(target);
    }

    void set(string name, object value)
    {
        var p = target.GetType().GetProperty(name, Flags);
        if (p != null) p.SetValue(target, value);
        else target.GetType().GetField(name, Flags).SetValue(target, value);
    }
}

public class GoTweenConfig
{
    internal struct Prop { public string name; public object value; public bool isRelative; }

    internal List<Prop> props = new List<Prop>();
    internal int iterations = 1;
    internal float delay;
    internal Action<AbstractGoTween> onCompleteAction;

    internal GoTweenConfig prop(string name, object value, bool isRelative)
    {
        props.Add(new Prop { name = name, value = value, isRelative = isRelative });
        return this;
    }

    public GoTweenConfig floatProp(string propertyName, float endValue) { return prop(propertyName, endValue, false); }
    public GoTweenConfig colorProp(string propertyName, Color endValue) { return prop(propertyName, endValue, false); }
    public GoTweenConfig position(Vector3 endValue, bool isRelative = false) { return prop("position", endValue, isRelative); }
    public GoTweenConfig localPosition(Vector3 endValue) { return prop("localPosition", endValue, false); }
    public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false) { return prop("eulerAngles", endValue, isRelative); }
    public GoTweenConfig setIterations(int iterations) { this.iterations = iterations; return this; }
    public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
    public GoTweenConfig setEaseType(GoEaseType easeType) { return this; } // Linear, the only ease here, is the default
    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { onCompleteAction = onComplete; return this; }
}

public static class GoKitTweenExtensions
{
    public static GoTween scaleTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
    {
        return Go.to(self, duration, new GoTweenConfig().prop("localScale", endValue, isRelative));
    }
}
