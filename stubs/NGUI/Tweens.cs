// Stand-in for the NGUI plug-in, written from the project's callers (not NGUI's code): tweens.
// A tween moves its value from `from` to `to` over `duration` seconds of frames, then (style Once) turns itself off,
// fires onFinished and sends callWhenFinished to eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public static UITweener current;

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver { get; set; }
    public string callWhenFinished { get; set; }

    float mFactor, mDirection = 1f, mStartAt;
    bool mStarted;

    void Update()
    {
        if (!mStarted) { mStarted = true; mStartAt = Time.time + delay; }
        if (Time.time < mStartAt) return;
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor += step * mDirection;
        bool finished = false;
        if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.FloorToInt(mFactor); }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
        }
        else if (mFactor >= 1f || mFactor <= 0f) { mFactor = Mathf.Clamp01(mFactor); finished = true; }
        Sample(mFactor, finished);
        if (!finished) return;
        enabled = false;
        UITweener prev = current;
        current = this;
        EventDelegate.Execute(onFinished);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        current = prev;
    }

    /// <summary>
    /// Hands the clamped factor straight to OnUpdate, whereas NGUI's Sample first shapes it with
    /// the tween's easing method and animation curve.
    /// </summary>
    public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }
    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        if (forward && mFactor >= 1f) mFactor = 0f;
        if (!forward && mFactor <= 0f) mFactor = 1f;
        mStarted = false;
        enabled = true;
    }

    /// <summary>The object's tween of type T (added when missing), restarted with the given duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T[] have = go.GetComponents<T>();
        T comp = have.Length > 0 ? have[0] : go.AddComponent<T>();
        comp.style = Style.Once;
        comp.duration = duration;
        comp.delay = 0f;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.mStarted = false;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished.Clear();
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = from + (to - from) * f; }
    public static TweenPosition Begin(GameObject go, float duration)
    {
        TweenPosition t = Begin<TweenPosition>(go, duration);
        t.from = t.to = go.transform.localPosition;
        return t;
    }
    /// <summary>
    /// Even a duration of zero or less only moves the object to pos at the tween's next Update,
    /// which then also fires onFinished; NGUI's Begin samples pos at once and turns the tween off.
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition t = Begin(go, duration);
        t.to = pos;
        return t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f, bool isFinished) { transform.localScale = from + (to - from) * f; }
    public static TweenScale Begin(GameObject go, float duration)
    {
        TweenScale t = Begin<TweenScale>(go, duration);
        t.from = t.to = go.transform.localScale;
        return t;
    }
    /// <summary>
    /// A duration of zero or less waits for the next Update here too, unlike NGUI.
    /// </summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin(go, duration);
        t.to = scale;
        return t;
    }
}
