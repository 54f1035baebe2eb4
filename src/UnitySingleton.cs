using UnityEngine;

//monosingleton
//if use as singleton, can't attach to any game object by hand, and no stuff need to init in inspector
public class UnitySingleton<T> : MonoBehaviour where T : Component
{
    /// <summary>
    /// Holds the first instance found or the one created; any others are ignored.
    /// </summary>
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
                    // Used when none is in the scene; it creates a blank object whose serialized
                    // fields are unset.
                    m_Instance = (new GameObject()).AddComponent<T>();
                    // DontSave keeps the created object out of saved scenes and stops it being
                    // unloaded with the scene.
                    m_Instance.gameObject.hideFlags = HideFlags.DontSave;
                }
            }
            return m_Instance;
        }
    }

}
