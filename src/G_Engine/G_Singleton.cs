/*
 * Lazily builds one shared instance of a plain class T, per closed type, by invoking T's
 * parameterless non-public constructor through reflection.
 */
using UnityEngine;
using System;

using System.Reflection;

namespace G_Engine
{
    public abstract class G_Singleton<T> where T : G_Singleton<T>
    {
        protected static T m_Instance = null;

        protected G_Singleton() { }

        public static T Instance()
        {
            if (m_Instance == null)
            {
                // Only non-public constructors are searched, so a T with just a public
                // parameterless constructor makes Instance() throw.
                ConstructorInfo[] ctors = typeof(T).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance);
                ConstructorInfo ctor = Array.Find(ctors, c => c.GetParameters().Length == 0);
                if (ctor == null)
                {
                    throw new Exception("Non-public ctor() not found!");
                }
                m_Instance = ctor.Invoke(null) as T;
            }
            return m_Instance;
        }
    }
}
