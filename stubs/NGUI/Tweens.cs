// Stand-in for NGUI's UITweener (TweenScale, TweenPosition, TweenRotation) and EventDelegate. A tween
// that is enabled plays; over `duration` seconds of game time, after `delay`, it moves its transform
// from `from` to `to` (or back), then disables itself and runs its onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    Callback callback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public void Execute()
    {
        if (callback != null)
        {
            callback();
        }
        else
        {
            // Here SendMessage reaches every behaviour on the target's object, whereas NGUI's
            // EventDelegate calls the named method on the target component alone.
            target.gameObject.SendMessage(methodName);
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    int direction = 1;
    bool started;
    float startTime;

    public void ResetToBeginning()
    {
        started = false;
        factor = direction > 0 ? 0f : 1f;
        Sample(factor);
    }

    public void PlayForward()
    {
        direction = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = -1;
        enabled = true;
    }

    public void AddOnFinished(EventDelegate.Callback callback)
    {
        onFinished.Add(new EventDelegate(callback));
    }

    void OnDisable()
    {
        started = false;
    }

    void Update()
    {
        if (!started)
        {
            started = true;
            startTime = Time.time + delay;
        }
        if (Time.time < startTime)
        {
            return;
        }
        // Linear on scaled Time.deltaTime, with no loop or ping-pong, whereas NGUI's tweener
        // applies its curve and style and by default ignores time scale.
        factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
        Sample(factor);
        if (factor == (direction > 0 ? 1f : 0f))
        {
            enabled = false;
            foreach (var d in onFinished.ToArray())
            {
                d.Execute();
            }
        }
    }

    protected abstract void Sample(float f);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, f);
    }
}
