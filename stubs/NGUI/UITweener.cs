// NGUI replacement: the base of tweens. A tween moves its factor from 0 to 1 over duration after
// delay, shaped by method and then by animationCurve, and tells who waits for its end.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        Baraban
    }

    public Method method;
    public float delay;
    public float duration = 1.0f;
    public AnimationCurve animationCurve;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float m_factor;
    float m_waited;
    Action m_onFinished;

    public void SetOnFinished(Action callback)
    {
        m_onFinished = callback;
    }

    /// <summary>
    /// Gets or adds T on go and starts it afresh.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.delay = 0.0f;
        tween.method = Method.Linear;
        tween.animationCurve = null;
        tween.eventReceiver = null;
        tween.callWhenFinished = null;
        tween.m_onFinished = null;
        tween.m_factor = 0.0f;
        tween.m_waited = 0.0f;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        m_waited += Time.deltaTime;
        if (m_waited < delay)
        {
            return;
        }
        m_factor = duration > 0.0f ? Math.Min(1.0f, m_factor + Time.deltaTime / duration) : 1.0f;
        // Baraban eases out and settles softly.
        float value = method == Method.Baraban ? 1.0f - (float)Math.Pow(1.0f - m_factor, 3) : m_factor;
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(value) : value);

        // OnUpdate may have begun this tween again.
        if (m_factor < 1.0f)
        {
            return;
        }
        Action onFinished = m_onFinished;
        GameObject receiver = eventReceiver;
        string call = callWhenFinished;
        enabled = false;
        if (onFinished != null)
        {
            onFinished();
        }
        if (receiver != null && !string.IsNullOrEmpty(call))
        {
            receiver.SendMessage(call, this);
        }
    }

    protected abstract void OnUpdate(float factor);
}
