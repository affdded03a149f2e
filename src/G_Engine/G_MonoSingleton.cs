/*
 * Gives a MonoBehaviour subclass T one shared instance. Instance() returns the cached component,
 * or else finds one in the scene, or else adds one to a GameObject named after T. OnDestroy clears
 * the cache, so the next call looks again.
 */
using UnityEngine;

namespace G_Engine
{
    public abstract class G_MonoSingleton<T> : MonoBehaviour where T : G_MonoSingleton<T>
    {
        /// <summary>
        /// Each closed type T gets its own static field.
        /// </summary>
        protected static T m_Instance;

        protected G_MonoSingleton() { }

        public static T Instance()
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();

                // When the scene holds more than one T, the first one found is cached and returned
                // with an error, and it is not marked DontDestroyOnLoad.
                if (FindObjectsOfType<T>().Length > 1)
                {
                    Debug.LogError("Instance More than 1!");
                    return m_Instance;
                }

                if (m_Instance == null)
                {
                    string instanceName = typeof(T).Name;
                    GameObject instanceGO = GameObject.Find(instanceName);
                    if (instanceGO == null)
                        instanceGO = new GameObject(instanceName);
                    m_Instance = instanceGO.AddComponent<T>();
                    DontDestroyOnLoad(instanceGO);
                }
                else
                {
                    Debug.LogWarning("Already exist: " + m_Instance.name);
                    DontDestroyOnLoad(m_Instance);
                }
            }
            return m_Instance;
        }

        protected virtual void OnDestroy()
        {
            m_Instance = null;
        }
    }
}
