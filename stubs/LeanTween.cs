// Replacement for LeanTween, the third-party tween library: tweens and sequences over game time,
// written from the game's calls. They advance by themselves from a MonoBehaviour on an object of
// their own, one frame of the engine stand-in at a time.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts tweens and sequences. Each one begins on the frame after it is made.
/// </summary>
public static class LeanTween
{
    private static readonly List<Func<bool>> _running = new List<Func<bool>>();
    private static GameObject _host;

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return new LTDescr(() => gameObject.transform.position, v => gameObject.transform.position = v, to, time, false);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return new LTDescr(() => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v, to, time, false);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return new LTDescr(() => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v, new Vector3(0f, to, 0f), time, true);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        return new LTDescr(() => gameObject.transform.position, v => gameObject.transform.position = v, new Vector3(0f, to, 0f), time, true);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return new LTDescr(() => gameObject.transform.localScale, v => gameObject.transform.localScale = v, to, time, false);
    }

    public static LTSeq sequence()
    {
        return new LTSeq();
    }

    /// <summary>
    /// Runs the step every frame until it returns false. A new scene gets a new host object.
    /// </summary>
    internal static void Run(Func<bool> step)
    {
        if (_host == null || !_host.activeInHierarchy)
        {
            _running.Clear();
            _host = new GameObject("LeanTween");
            _host.AddComponent<Runner>();
        }
        _running.Add(step);
    }

    private class Runner : MonoBehaviour
    {
        private void Update()
        {
            for (int i = 0; i < _running.Count; i++)
            {
                if (!_running[i]())
                {
                    _running.RemoveAt(i--);
                }
            }
        }
    }
}

/// <summary>
/// One tween: takes a value from where it is when the tween starts to the target.
/// </summary>
public class LTDescr
{
    private readonly Func<Vector3> _get;
    private readonly Action<Vector3> _set;
    private readonly Vector3 _to;
    private readonly bool _onlyY;
    private Vector3 _from;
    private bool _started;
    private Func<float, float> _ease = p => p;
    private int _legs = 1;

    internal readonly float _time;
    internal float _start = Time.time + Time.deltaTime;

    internal LTDescr(Func<Vector3> get, Action<Vector3> set, Vector3 to, float time, bool onlyY)
    {
        _get = get;
        _set = set;
        _to = to;
        _time = time;
        _onlyY = onlyY;
        LeanTween.Run(Step);
    }

    /// <summary>
    /// There and back for ever.
    /// </summary>
    public LTDescr setLoopPingPong()
    {
        _legs = -1;
        return this;
    }

    /// <summary>
    /// There and back that many times.
    /// </summary>
    public LTDescr setLoopPingPong(int loops)
    {
        _legs = loops * 2;
        return this;
    }

    public LTDescr setEase(AnimationCurve curve)
    {
        _ease = curve.Evaluate;
        return this;
    }

    public LTDescr setEaseInQuad()
    {
        _ease = p => p * p;
        return this;
    }

    public LTDescr setEaseInOutCubic()
    {
        _ease = p => p < 0.5f ? 4f * p * p * p : 1f - (float)Math.Pow(2f - 2f * p, 3) / 2f;
        return this;
    }

    private bool Step()
    {
        float elapsed = Time.time - _start;
        if (elapsed < 0f)
        {
            return true;
        }
        if (!_started)
        {
            _started = true;
            _from = _get();
        }
        int leg = (int)(elapsed / _time + 0.0001f);
        bool done = _legs >= 0 && leg >= _legs;
        float progress = done ? 1f : Math.Min(elapsed / _time - leg, 1f);
        if ((done ? _legs - 1 : leg) % 2 == 1)
        {
            progress = 1f - progress;
        }
        Vector3 value = _from + (_to - _from) * _ease(progress);
        if (_onlyY)
        {
            Vector3 current = _get();
            current.y = value.y;
            value = current;
        }
        _set(value);
        return !done;
    }
}

/// <summary>
/// Actions, waits and tweens one after another.
/// </summary>
public class LTSeq
{
    private readonly List<(float time, Action action)> _steps = new List<(float, Action)>();
    private readonly float _start = Time.time + Time.deltaTime;
    private float _length;
    private int _next;

    internal LTSeq()
    {
        LeanTween.Run(Step);
    }

    /// <summary>
    /// Runs the action at the sequence's current time.
    /// </summary>
    public LTSeq append(Action action)
    {
        _steps.Add((_length, action));
        return this;
    }

    /// <summary>
    /// Waits that many seconds.
    /// </summary>
    public LTSeq append(float delay)
    {
        _length += delay;
        return this;
    }

    /// <summary>
    /// Starts the tween at the sequence's current time and waits for it.
    /// </summary>
    public LTSeq append(LTDescr tween)
    {
        tween._start = float.MaxValue;
        _steps.Add((_length, () => tween._start = Time.time));
        _length += tween._time;
        return this;
    }

    private bool Step()
    {
        float elapsed = Time.time - _start;
        while (_next < _steps.Count && _steps[_next].time <= elapsed + 0.001f)
        {
            _steps[_next++].action();
        }
        return _next < _steps.Count;
    }
}
