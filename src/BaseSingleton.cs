/*
 * Lazy singleton base: Instance returns the cached T, else the first T found in the scene, else a
 * new GameObject named after T with T added. Init is an empty virtual hook.
 */
using UnityEngine;

public class BaseSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = (T)FindObjectOfType(typeof(T));

                if (m_instance == null)
                {
                    m_instance = new GameObject(typeof(T).ToString()).AddComponent(typeof(T)) as T;
                }
            }
            return m_instance;
        }
    }


    public virtual void Init() { }
}
