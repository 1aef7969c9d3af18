// Stand-in for NGUI's UITweener and its tweens (position, scale, rotation, alpha, fill): run over frames, no curves.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [System.NonSerialized] float mFactor;
    [System.NonSerialized] float mDirection = 1f;
    [System.NonSerialized] bool mStarted;
    [System.NonSerialized] float mWait;

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); Sample(mFactor, false); }
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= delta;
            if (mWait > 0f) return;
            delta = -mWait;
        }
        float amountPerDelta = duration > 0f ? 1f / duration : 1000f;
        mFactor += amountPerDelta * delta * mDirection;

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - 1f); mDirection = -1f; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
            mFactor = Mathf.Clamp01(mFactor);
        }

        if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            // NGUI sets UITweener.current to this tweener while onFinished runs; this stub has no
            // current.
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Exact at both ends: factor 0 gives from, factor 1 gives to.
    protected static float Lerp(float from, float to, float f) { return from * (1f - f) + to * f; }

    protected static Vector3 Lerp(Vector3 from, Vector3 to, float f)
    {
        return new Vector3(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f), Lerp(from.z, to.z, f));
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localRotation = Quaternion.Euler(Lerp(from, to, factor)); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget widget = GetComponent<UIWidget>();
        // Only a UIWidget is faded here; NGUI's TweenAlpha also fades a UIPanel or other UIRect.
        if (widget != null) widget.alpha = Lerp(from, to, factor);
    }
}

public class TweenFill : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null) sprite.fillAmount = Lerp(from, to, factor);
    }
}
