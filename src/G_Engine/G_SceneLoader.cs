/*
 * Loads a scene asynchronously on a coroutine that runs through the G_App singleton, with
 * activation held back, and exposes a smoothed percentage. Execute raises m_fDisplayProgress one
 * point per frame toward the real progress, then to 100 once Unity reports 0.9. IsDone and
 * MoveNext follow that value. The scene switches only after ActivationScene, and queued callbacks
 * run only when LoadDoneCallback is called.
 */
namespace G_Engine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class G_SceneLoader : G_ISceneLoader
    {
        private float m_fDisplayProgress = 0.0f;
        protected AsyncOperation m_AsyncOperation;
        List<LoadResDoneCallbackData> m_DataList = new List<LoadResDoneCallbackData>();

        public G_SceneLoader(string sceneName, G_VoidDelegate.WithObjectParamList loadSceneDone = null, params object[] paramList)
        {
            if (!string.IsNullOrEmpty(sceneName))
            {
                if (loadSceneDone != null)
                {
                    AddLoadDoneCallback(loadSceneDone, paramList);
                }
                //scene name without suffix
                int lastIndex = sceneName.LastIndexOf('.');
                // Strips the last extension: "Main.unity" gives "Main", "a.b.unity" gives "a.b",
                // and "Main" with no dot (lastIndex -1) stays whole.
                Name = sceneName.Substring(0, lastIndex == -1 ? sceneName.Length : lastIndex);
                G_MonoSingleton<G_App>.Instance().StartCoroutine(Execute());
            }
        }

        public string Name { get; set; }

        IEnumerator Execute()
        {
            m_fDisplayProgress = 0.0f;
            float toProgress = 0.0f;
            m_AsyncOperation = SceneManager.LoadSceneAsync(Name);
            // With activation off, Unity holds progress at 0.9 until allowSceneActivation is set
            // to true, which is why the loop below tests for 0.9.
            m_AsyncOperation.allowSceneActivation = false;
            while (m_AsyncOperation.progress < 0.9f)
            {
                // Example: progress 0.45 gives toProgress 45, and the inner loop climbs from the
                // shown value to 45 one point per frame, so the bar moves smoothly instead of
                // jumping.
                toProgress = m_AsyncOperation.progress * 100;
                while (m_fDisplayProgress < toProgress)
                {
                    ++m_fDisplayProgress;
                    yield return new WaitForEndOfFrame();
                }
                yield return new WaitForEndOfFrame();
            }

            toProgress = 100;
            while (m_fDisplayProgress < toProgress)
            {
                ++m_fDisplayProgress;
                yield return new WaitForEndOfFrame();
            }
        }

        public virtual bool IsDone()
        {
            if (m_fDisplayProgress>=100)
            {
                return true;
            }
            return false;
        }

        public virtual float GetProgress()
        {
            return m_fDisplayProgress;
        }

        public virtual void ActivationScene()
        {
            if (m_AsyncOperation!=null)
            {
                m_AsyncOperation.allowSceneActivation = true;
            }

        }

        public virtual void LoadDoneCallback()
        {
            foreach (var item in m_DataList)
            {
                // Scene callbacks receive null in place of a loaded object.
                item.OnLoadResDoneCallback(null, item.ParamList);
            }
            m_DataList.Clear();
        }

        public virtual void AddLoadDoneCallback(G_VoidDelegate.WithObjectParamList loadResDone, params object[] paramList)
        {
            m_DataList.Add(new LoadResDoneCallbackData(loadResDone, paramList));
        }

        /// <summary>
        /// Used as an enumerator, this keeps returning true until IsDone, so a waiting coroutine
        /// pauses until the scene is loaded.
        /// </summary>
        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {
        }

        public object Current
        {
            get { return null; }
        }
    }
}
