/*
 * Loads one asset bundle by name on a coroutine that runs through the G_App singleton. Execute
 * first fetches the manifest bundle, then loads every dependency listed for Name through the
 * cache, then the named bundle itself. It stores that bundle in m_AssetBundle, runs the queued
 * callbacks with it, and then unloads the dependency bundles. Callbacks wait in m_DataList, added
 * by the constructor or AddLoadDoneCallback, and the list is cleared after they run. IsDone and
 * MoveNext both depend on m_AssetBundle being set, so a coroutine that yields this loader waits
 * for the bundle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace G_Engine
{

    public class G_AssetBundleLoader : G_IResLoader
    {
        private AssetBundle m_AssetBundle;
        List<LoadResDoneCallbackData> m_DataList = new List<LoadResDoneCallbackData>();

        /// <summary>
        /// An empty name returns before Name is set or the coroutine starts, so IsDone stays false.
        /// The callback is queued before Execute starts, so it is already in place when the load
        /// ends.
        /// </summary>
        public G_AssetBundleLoader(string resName, G_VoidDelegate.WithObjectParamList loadResDone, params object[] paramList)
        {
            //不支持多个资源批量加载
            if (string.IsNullOrEmpty(resName))
            {
                return;
            }

            if (loadResDone != null)
            {
                AddLoadDoneCallback(loadResDone, paramList);
            }

            Name = resName;

            G_MonoSingleton<G_App>.Instance().StartCoroutine(Execute());
        }

        IEnumerator Execute()
        {
            /**这里的assetbundle指的是放置所有[打包后assetbundle]的文件夹，这里用到了WWW类，使用WWW类可以使用沙盒机制，
                其中第二个参数代表资源的版本，assetbundle内部提供了版本管理机制，即：
                “第一次调用LoadFromCacheOrDownload会正常下载，以后调用此函数会比较版本，
                   若版本不同，编辑器会自动重新从服务器下载，若无，则直接从本地拿”
            */
            string manifestURL = G_LocalPath.AssetBundlePath + "AssetBundle";
            // The manifest is fetched anew each time (not from the cache), so the hashes below are
            // the server's current ones.
            WWW manifestWWW =  new WWW(manifestURL);
            yield return manifestWWW;
            // A manifest download error is logged and ends the coroutine; no dependency or main
            // bundle is requested and no callback runs.
            if (!string.IsNullOrEmpty(manifestWWW.error))
            {
                Debug.Log(manifestWWW.error);
                yield break;
            }

            /** 从获得的assetbundle中把依赖描述文件asset提取出来。因为我们打包之前新建了一个assetbundle文件夹，
                所以在unity编辑器Resource中只能看到两个文件，一个是url参数中给出的文件，
                 一个就是打包时生成的“依赖描述文件”，其名与包名一样。
               提取依赖描述文件正是使用到了之前方法LoadAsset
            */
            AssetBundle manifestBundle = manifestWWW.assetBundle;
            // The manifest bundle holds one asset with this name. Unload(false) then drops the
            // bundle while the manifest object stays usable for the lookups below.
            AssetBundleManifest manifest = (AssetBundleManifest)manifestBundle.LoadAsset("AssetBundleManifest");
            manifestBundle.Unload(false);

            /**取出依赖数组，扫描依赖数组，加载完所有依赖包之前，资源包无法使用。要获取一个package的
                 依赖关系，我们通过依赖描述文件中的函数GetAllDependencies和GetDirectDependencies。前者
                 返回的是间接依赖数组（包含直接引用和间接引用），后者返回的是直接引用数组。这两个函
                 数的参数是字符串，即依赖包的名称如（test20.ab）。
             */
            string[] dependences = manifest.GetAllDependencies(Name);
            // Has one slot per dependency, in the same order as dependences, so each can be
            // unloaded once the main bundle has been handled.
            AssetBundle[] dAssetBundles = new AssetBundle[dependences.Length];
            for (int i = 0; i < dependences.Length; i++)
            {
                string dUrl = G_LocalPath.AssetBundlePath + dependences[i];
                // The hash from the manifest acts as the version: a cached copy with the same hash
                // is reused, and any other is downloaded again.
                WWW dependenceWWW = WWW.LoadFromCacheOrDownload(dUrl, manifest.GetAssetBundleHash(dependences[i]));
                yield return dependenceWWW;
                // A failed dependency is only logged; the loop goes on and the main bundle is
                // still requested.
                if (!string.IsNullOrEmpty(dependenceWWW.error))
                {
                    Debug.Log(dependenceWWW.error);
                }

                //所有依赖包和当前替换包的依赖关系都搞明白了。
                dAssetBundles[i] = dependenceWWW.assetBundle;
            }

            //依赖的所有资源都load出来之后才可以load替换资源包
            string resPath = G_LocalPath.AssetBundlePath + Name;
            //下载替换bundle
            WWW resWWW = WWW.LoadFromCacheOrDownload(resPath, manifest.GetAssetBundleHash(Name));
            yield return resWWW ;
            // On error nothing is stored and no callback runs, so IsDone stays false.
            if (!string.IsNullOrEmpty(resWWW .error))
            {
                Debug.Log(resWWW .error);
            }
            else
            {
                //释放原来内存并用新bundle资源替换
                if (m_AssetBundle != null)
                    m_AssetBundle.Unload(false);
                m_AssetBundle = resWWW.assetBundle;

                // Callbacks receive the AssetBundle itself through GetResObj, not an asset from
                // inside it.
                LoadDoneCallback();
            }

            /** 我们需要释放下载的所有素材，用web.assetbundle.Unload(false)指令，如果是true的话完全不会更
                新，因为这时：已经加载过的依赖包和替换包会提前释放掉（此时还没使用），等到加载URL的时候就会
                再次加载一遍，虽然显示效果不变，但是会有一段时间和内存的消耗。
             */
            foreach (AssetBundle b in dAssetBundles)
            {
                // Passing false keeps any objects already loaded from the dependency bundles. A
                // dependency that failed to download has no bundle to release.
                if (b != null)
                    b.Unload(false);
            }
        }

        public virtual string Name { get; set; }

        public virtual Object GetResObj()
        {
            if (m_AssetBundle != null)
            {
                return m_AssetBundle;
            }
            return null;
        }

        public virtual bool IsDone()
        {
            if (m_AssetBundle != null)
            {
                return true;
            }

            return false;
        }

        public virtual void LoadDoneCallback()
        {
            foreach (var item in m_DataList)
            {
                item.OnLoadResDoneCallback(GetResObj(), item.ParamList);
            }
            m_DataList.Clear();
        }

        public virtual void AddLoadDoneCallback(G_VoidDelegate.WithObjectParamList loadResDone, params object[] paramList)
        {
            m_DataList.Add(new LoadResDoneCallbackData(loadResDone, paramList));
        }

        /// <summary>
        /// MoveNext, Reset and Current give the loader the IEnumerator shape; MoveNext stays true
        /// while no bundle is held.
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

        /// <summary>
        /// Unload(false) releases the bundle but leaves objects already loaded from it in memory.
        /// </summary>
        public virtual void Unload()
        {
            if (m_AssetBundle != null)
            {
                Debug.Log("Unload Assetbundle:" + Name);
                m_AssetBundle.Unload(false);
            }
        }
    }
}
