// Stand-in for iTween (a Unity tweening library): Hash, EaseType, and the camera fade: an
// object "iTween Camera Fade" that outlives scene loads, whose fade amount CameraFadeTo moves
// over "time" before sending "onComplete" to "onCompleteTarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInCirc,
        easeOutCirc,
    }

    const string CameraFadeName = "iTween Camera Fade";

    public float amount;
    float m_from;
    float m_to;
    float m_time;
    float m_elapsed;
    EaseType m_easeType;
    string m_onComplete;
    GameObject m_onCompleteTarget;
    bool m_running;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing argument is dropped silently here; iTween's own Hash logs an error and
        // returns null instead.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static GameObject CameraFadeAdd()
    {
        GameObject fade = new GameObject(CameraFadeName);
        fade.AddComponent<iTween>();
        DontDestroyOnLoad(fade);
        return fade;
    }

    public static void CameraFadeTo(Hashtable args)
    {
        GameObject fade = GameObject.Find(CameraFadeName);
        if (fade == null)
        {
            Debug.LogError("iTween: there is no screen-fade object to fade; CameraFadeAdd makes one");
            return;
        }
        iTween tween = fade.GetComponent<iTween>();
        tween.m_from = tween.amount;
        tween.m_to = Convert.ToSingle(args["amount"]);
        tween.m_time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_easeType = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
        tween.m_onComplete = args["onComplete"] as string;
        tween.m_onCompleteTarget = args["onCompleteTarget"] as GameObject;
        tween.m_elapsed = 0f;
        tween.m_running = true;
    }

    static float Ease(EaseType type, float t)
    {
        if (type == EaseType.easeInCirc)
        {
            return 1f - (float)Math.Sqrt(1f - t * t);
        }
        if (type == EaseType.easeOutCirc)
        {
            return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
        }
        return t;
    }

    void Update()
    {
        if (!m_running)
        {
            return;
        }
        m_elapsed += Time.deltaTime;
        float t = m_time > 0f ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
        amount = m_from + (m_to - m_from) * Ease(m_easeType, t);
        if (t >= 1f)
        {
            m_running = false;
            if (m_onComplete != null && m_onCompleteTarget != null)
            {
                m_onCompleteTarget.SendMessage(m_onComplete);
            }
        }
    }
}
