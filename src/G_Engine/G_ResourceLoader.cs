/*
 * Loads one object synchronously from the Resources folders in the constructor and hands it
 * straight to the given callback, so the loader is complete as soon as it exists.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace G_Engine
{
    public class G_ResourceLoader : G_IResLoader
    {
        Object m_ResObject;

        public G_ResourceLoader(string resName, G_VoidDelegate.WithObjectParamList loadResDone, params object[] paramList)
        {
            //不支持多个资源批量加载
            if (string.IsNullOrEmpty(resName))
            {
                return;
            }


            //加载自己Resources目录下的资源  
            Name = resName;
            // Resources.Load returns null when no object has this path, and the callback then
            // receives null.
            m_ResObject = Resources.Load<Object>(Name);

            if (loadResDone != null)
            {
                loadResDone(GetResObj(), paramList);
            }
        }

        public virtual string Name { get; set; }
        public virtual Object GetResObj()
        {
            if (m_ResObject != null)
            {
                return m_ResObject;
            }

            return null;
        }

        public virtual bool IsDone()
        {
            return true;
        }

        public virtual void LoadDoneCallback()
        {
        }

        /// <summary>
        /// Callbacks added after construction are not stored or called.
        /// </summary>
        public virtual void AddLoadDoneCallback(G_VoidDelegate.WithObjectParamList loadResDone, params object[] paramList)
        {
        }

        /// <summary>
        /// Loading already finished in the constructor, so a coroutine that yields this loader
        /// resumes immediately.
        /// </summary>
        public bool MoveNext()
        {
            return false;
        }

        public void Reset()
        {
        }

        public object Current
        {
            get { return null; }
        }

        public virtual void Unload()
        {
            if (m_ResObject != null)
            {
                Debug.Log("Unload Resource:" + Name);
                Resources.UnloadAsset(m_ResObject);
                // Clearing the reference makes GetResObj return null after unloading.
                m_ResObject = null;
            }
        }
    }
}
