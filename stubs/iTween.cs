// Stand-in for the iTween library: a small replacement that really tweens. MoveBy and ScaleTo add
// an iTween component to the object; the frame loop runs it and it removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// This stub knows three ease types and gives no default ease: a tween without an "easetype"
    /// entry throws at the cast in Update, while iTween offers many more and falls back to
    /// easeOutExpo.
    /// </summary>
    public enum EaseType { easeOutBack, easeInCubic, easeInOutQuad }

    Hashtable m_Args;
    bool m_Scale;
    Vector3 m_From, m_To;
    double m_Elapsed;

    // Keys are case-insensitive: "easeType" and "easetype" are one key.
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Begin(target, args, false, target.transform.localPosition + new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z")));
    }
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Begin(target, args, true, (Vector3)args["scale"]);
    }

    static float Get(Hashtable args, string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;

    static void Begin(GameObject target, Hashtable args, bool scale, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_Args = args;
        tween.m_Scale = scale;
        tween.m_From = scale ? target.transform.localScale : target.transform.localPosition;
        tween.m_To = to;
    }

    void Update()
    {
        m_Elapsed += true.Equals(m_Args["ignoretimescale"]) ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = (float)Math.Min(1, m_Elapsed / Get(m_Args, "time"));
        Vector3 value = m_From + (m_To - m_From) * Ease((EaseType)m_Args["easetype"], t);
        if (m_Scale) transform.localScale = value;
        else transform.localPosition = value;
        if (t < 1) return;
        Destroy(this);
        if (m_Args["oncomplete"] is string method)
            foreach (Component c in ((GameObject)m_Args["oncompletetarget"] ?? gameObject).components.ToArray()) Host.Call(c, method);
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            default:
                const float s = 1.70158f;
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
        }
    }
}
