/*
 * Lazy singleton base for components. The first read of inst looks for an existing object of type
 * T; if none exists, it creates a GameObject named after T and adds the component to it.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_inst;

    public static T inst
    {
        get
        {
            if (m_inst == null)
            {
                m_inst = FindObjectOfType<T>();
                if (m_inst == null)
                {
                    m_inst = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return m_inst;
        }
    }
}
