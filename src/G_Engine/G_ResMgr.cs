/*
 * Tracks every resource and AssetBundle load so that each name is loaded once and then reused.
 * Resource names are keyed with their last extension removed and are loaded by G_ResourceLoader.
 * AssetBundle names are keyed by their lower-cased last path segment and are loaded by
 * G_AssetBundleLoader. LoadRes creates a loader directly in the loaded list. AsynLoadRes puts it
 * in the loading list, and Update moves each finished loader across and runs its callbacks.
 * AssetBundle loaders stay in their own list whether finished or not, and their completion is
 * checked when asked. Unload removes a name from all three lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace G_Engine
{
    /// <summary>
    /// 资源加载管理
    /// </summary>
    public class G_ResMgr : G_MonoSingleton<G_ResMgr>
    {
        /// <summary>
        /// 正在加载的资源
        /// </summary>
        /// <value>The loading res loader list.</value>
        List<G_IResLoader> m_LoadingResLoaderList = new List<G_IResLoader>();
        /// <summary>
        /// 已加载的资源
        /// </summary>
        /// <value>The loaded res loader list.</value>
        List<G_IResLoader> m_LoadedResLoaderList = new List<G_IResLoader>();

        /// <summary>
        /// AssetBundle
        /// </summary>
        /// <value>The asset bundle loader list.</value>
        List<G_IResLoader> m_AssetBundleLoaderList = new List<G_IResLoader>();

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
            // Iterates backwards so RemoveAt(i) skips nothing. Loaders that callbacks append land
            // beyond i and are checked next frame. The loader leaves the loading list before its
            // callback runs, so a callback that unloads other entries cannot shift index i.
            for (int i = m_LoadingResLoaderList.Count - 1; i >= 0; i--)
            {
                G_IResLoader resLoader = m_LoadingResLoaderList[i];
                if (resLoader.IsDone())
                {
                    // Added to the loaded list before the callback runs, so IsLoadedRes and
                    // LoadRes already treat the resource as loaded from inside its own callback.
                    m_LoadedResLoaderList.Add(resLoader);
                    m_LoadingResLoaderList.RemoveAt(i);
                    resLoader.LoadDoneCallback();
                }
            }
        }

        /// <summary>
        /// 资源是否已经加载
        /// </summary>
        public bool IsLoadedRes(string resName)
        {
            if (string.IsNullOrEmpty(resName))
                return false;
            resName = StandardResName(resName);
            // Only loaders that Update has moved here or that LoadRes created count; a name still
            // in the loading list returns false.
            foreach (G_IResLoader resLoader in m_LoadedResLoaderList)
            {
                if (resLoader.Name == resName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// AssetBundle是否已经加载
        /// </summary>
        public bool IsLoadedAssetBundle(string resName)
        {
            if (string.IsNullOrEmpty(resName))
                return false;
            // Normalized differently from resource names: the last path segment, lower-cased.
            resName = StandardAssetBundleName(resName);
            foreach (G_IResLoader resLoader in m_AssetBundleLoaderList)
            {
                // Bundle loaders are never moved between lists, so completion is checked through
                // IsDone rather than by list membership.
                if (resLoader.Name == resName && resLoader.IsDone())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        public T LoadRes<T>(string resName, G_VoidDelegate.WithObjectParamList loadResDone = null, params object[] paramList)
        {
            if (string.IsNullOrEmpty(resName))
                return default(T);
            resName = StandardResName(resName);
            // Only the loaded list is searched; a match returns the existing loader's object, so
            // repeated calls share one load.
            foreach (G_IResLoader resLoader in m_LoadedResLoaderList)
            {
                if (resLoader.Name == resName)
                    return (resLoader.GetResObj() as GameObject).GetComponent<T>();
            }
            // The synchronous path adds the loader straight to the loaded list and reads GetResObj
            // at once, skipping the Update hand-off that AsynLoadRes uses.
            G_IResLoader loader = new G_ResourceLoader(resName, loadResDone, paramList);
            m_LoadedResLoaderList.Add(loader);
            // Expects a GameObject; any other object type makes the as-cast null, and GetComponent
            // then throws NullReferenceException.
            return (loader.GetResObj() as GameObject).GetComponent<T>();
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        public UnityEngine.Object LoadRes(string resName, G_VoidDelegate.WithObjectParamList loadResDone = null, params object[] paramList)
        {
            // Same lookup and creation as LoadRes<T>, but returns the raw object with no
            // GameObject cast.
            if (string.IsNullOrEmpty(resName))
                return null;
            resName = StandardResName(resName);
            foreach (G_IResLoader resLoader in m_LoadedResLoaderList)
            {
                if (resLoader.Name == resName)
                    return resLoader.GetResObj();
            }
            G_IResLoader loader = new G_ResourceLoader(resName, loadResDone, paramList);
            m_LoadedResLoaderList.Add(loader);
            return loader.GetResObj();
        }

        /// <summary>
        /// 异步加载资源
        /// </summary>
        public void AsynLoadRes(string resName, G_VoidDelegate.WithObjectParamList loadResDone = null, params object[] paramList)
        {
            if (string.IsNullOrEmpty(resName))
                return;
            resName = StandardResName(resName);
            // An already loaded name invokes loadResDone immediately, before this method returns,
            // rather than on a later frame.
            foreach (G_IResLoader resLoader in m_LoadedResLoaderList)
            {
                if (resLoader.Name == resName)
                {
                    if (loadResDone != null)
                        loadResDone(resLoader.GetResObj(), paramList);
                    return;
                }
            }
            // A name still loading gets the callback attached to its existing loader, so one load
            // serves several callers.
            foreach (G_IResLoader resLoader in m_LoadingResLoaderList)
            {
                if (resLoader.Name == resName)
                {
                    if (loadResDone != null)
                        resLoader.AddLoadDoneCallback(loadResDone, paramList);
                    return;
                }
            }
            // Update calls this loader's LoadDoneCallback once IsDone reports true.
            G_IResLoader loader = new G_ResourceLoader(resName, loadResDone, paramList);
            m_LoadingResLoaderList.Add(loader);
        }

        /// <summary>
        /// 加载AssetBundle
        /// </summary>
        public void LoadAssetBundle(string resName, G_VoidDelegate.WithObjectParamList loadResDone = null, params object[] paramList)
        {
            if (string.IsNullOrEmpty(resName))
                return;
            resName = StandardAssetBundleName(resName);
            foreach (G_IResLoader assetBundleLoader in m_AssetBundleLoaderList)
            {
                if (assetBundleLoader.Name == resName)
                {
                    if (loadResDone != null)
                    {
                        // A finished bundle calls back at once; an unfinished one queues the
                        // callback on its existing loader.
                        if (assetBundleLoader.IsDone())
                            loadResDone(assetBundleLoader.GetResObj(), paramList);
                        else
                            assetBundleLoader.AddLoadDoneCallback(loadResDone, paramList);
                    }
                    return;
                }
            }
            // Update never polls this list, and the loader is not moved once it is done.
            G_IResLoader loader = new G_AssetBundleLoader(resName, loadResDone, paramList);
            m_AssetBundleLoaderList.Add(loader);
        }

        /// <summary>
        /// 资源卸载
        /// </summary>
        public void Unload(string resName)
        {
            if (string.IsNullOrEmpty(resName))
                return;
            // Each call normalizes the name its own way, so "Path/Name.ext" removes resource
            // "Path/Name" and bundle "name.ext".
            UnloadRes(resName);
            UnloadAssetBundle(resName);
        }

        /// <summary>
        /// 资源卸载
        /// </summary>
        public void UnloadRes(string resName)
        {
            if (string.IsNullOrEmpty(resName))
                return;
            resName = StandardResName(resName);
            // Walks backwards and keeps going after a match, so every loader with this name, in
            // either list, is unloaded and removed.
            for (int i = m_LoadingResLoaderList.Count - 1; i >= 0; i--)
            {
                G_IResLoader resLoader = m_LoadingResLoaderList[i];
                if (resLoader.Name == resName)
                {
                    resLoader.Unload();
                    m_LoadingResLoaderList.RemoveAt(i);
                }
            }
            for (int i = m_LoadedResLoaderList.Count - 1; i >= 0; i--)
            {
                G_IResLoader resLoader = m_LoadedResLoaderList[i];
                if (resLoader.Name == resName)
                {
                    resLoader.Unload();
                    m_LoadedResLoaderList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 资源卸载
        /// </summary>
        public void UnloadAssetBundle(string resName)
        {
            if (string.IsNullOrEmpty(resName))
                return;
            resName = StandardAssetBundleName(resName);
            // Removes every bundle loader whose normalized name matches, finished or still
            // loading.
            for (int i = m_AssetBundleLoaderList.Count - 1; i >= 0; i--)
            {
                G_IResLoader resLoader = m_AssetBundleLoaderList[i];
                if (resLoader.Name == resName)
                {
                    resLoader.Unload();
                    m_AssetBundleLoaderList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 标准化资源名称
        /// </summary>
        public string StandardResName(string resName)
        {
            if (string.IsNullOrEmpty(resName))
                return string.Empty;
            // "UI/Panel.prefab" becomes "UI/Panel", "a.b.c" becomes "a.b", and a name with no dot
            // is kept whole.
            int dotIndex = resName.LastIndexOf('.');
            return resName.Substring(0, dotIndex == -1 ? resName.Length : dotIndex);
        }

        /// <summary>
        /// Standards the name of the asset bundle.
        /// </summary>
        /// <returns>The asset bundle name.</returns>
        /// <param name="resName">Res name.</param>
        public string StandardAssetBundleName(string resName)
        {
            if (string.IsNullOrEmpty(resName))
                return string.Empty;
            // LastIndexOf returns -1 when there is no slash, so +1 starts at index 0 and keeps the
            // whole name. For example, "Bundles/Main.unity3d" becomes "main.unity3d". Backslashes
            // are not treated as separators.
            return resName.Substring(resName.LastIndexOf("/") + 1).ToLower();
        }
    }
}
