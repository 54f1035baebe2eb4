/*
 * Gives a component type one shared instance that survives scene loads: Instance finds or creates
 * it on demand, and Awake keeps the first copy and destroys the GameObject of any later one.
 */
using UnityEngine;

public class UnitySingletonKeep<T> : MonoBehaviour where T : Component
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(T)) as T;
                if (m_Instance == null)
                {
                    m_Instance = (new GameObject()).AddComponent<T>();
                    m_Instance.gameObject.hideFlags = HideFlags.DontSave;
                }
            }
            return m_Instance;
        }
    }

    public virtual void Awake()
    {
        // DontDestroyOnLoad runs before the duplicate check, so a duplicate is marked too just
        // before it is destroyed.
        DontDestroyOnLoad(this.gameObject);
        if (m_Instance == null)
        {
            m_Instance = this as T;
        }
        else if (m_Instance != this)
        {
            Destroy(this.gameObject);
        }
    }
}
