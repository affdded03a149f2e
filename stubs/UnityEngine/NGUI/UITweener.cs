// Replacement for NGUI (a source package inside the game): tweens really run, as NGUI's do.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback mCallback;
    public EventDelegate(Callback callback) { mCallback = callback; }
    public void Execute() { if (mCallback != null) mCallback(); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list) if (d.mCallback == callback) return d;
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }
}

// Enabled = playing in the current direction; a Once tween that reaches its end disables itself and runs onFinished.
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    int mDirection = 1;
    List<EventDelegate> mRunning;

    public int direction { get { return mDirection; } }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
    // Replaces every callback, also those of a run in progress.
    public void SetOnFinished(EventDelegate.Callback del) { onFinished.Clear(); mRunning = null; AddOnFinished(del); }

    public void Play(bool forward) { mDirection = forward ? 1 : -1; enabled = true; }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void ResetToBeginning() { mFactor = mDirection > 0 ? 0f : 1f; Sample(false); }

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
        if (style == Style.Loop) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor > 1f ? 2f - mFactor : -mFactor);
            mDirection = -mDirection;
        }
        else if (style == Style.Once && (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(true);
            enabled = false;
            // Callbacks added during the run stay for the next end; the ones that ran stay too.
            List<EventDelegate> ran = mRunning = onFinished;
            onFinished = new List<EventDelegate>();
            for (int i = 0; i < ran.Count; i++) ran[i].Execute();
            if (mRunning == ran) onFinished.InsertRange(0, ran.FindAll(d => !onFinished.Contains(d)));
            mRunning = null;
            return;
        }
        Sample(false);
    }

    void Sample(bool isFinished) { OnUpdate(animationCurve != null ? animationCurve.Evaluate(mFactor) : mFactor, isFinished); }
    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f, bool isFinished) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f, bool isFinished) { transform.localRotation = Quaternion.Euler(from * (1f - f) + to * f); }
}

// Sets the alpha of the UIWidget on its object, else of the UIPanel there.
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f, bool isFinished)
    {
        float a = from * (1f - f) + to * f;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) { widget.alpha = a; return; }
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = a;
    }
}

// Only times the letter effect; nothing visible is driven.
public class TweenLetters : UITweener
{
    protected override void OnUpdate(float f, bool isFinished) { }
}
