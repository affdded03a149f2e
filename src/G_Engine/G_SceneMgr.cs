using System;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace G_Engine
{
	/// <summary>
	/// 加载场景
	/// </summary>
    public class G_LoadingScene
    {
        /// <summary>
        /// 公共的加载场景
        /// </summary>
        public const string CommonLoadingScene = "CommonLoadingScene";
    }

    /// <summary>
    /// 场景加载管理
    /// </summary>
    public class G_SceneMgr : G_MonoSingleton<G_SceneMgr>
    {
		/// <summary>
		/// 场景加载完成回掉是否已执行
		/// </summary>
		bool m_bIsLoadedCallBack = true;
		/// <summary>
		/// 场景加载完成自动激活场景
		/// </summary>
		bool m_bAutoActivationScene = true;
		/// <summary>
		/// 场景加载完成回掉
		/// </summary>
		G_VoidDelegate.WithObjectParamList m_LoadingSceneDone = null;

		/// <summary>
		/// 场景加载器
		/// </summary>
		G_SceneLoader m_SceneLoader = null;
		/// <summary>
		/// 加载场景加载器
		/// </summary>
		G_SceneLoader m_LoadingSceneLoader = null;

		/// <summary>
		/// 当前Scene名称
		/// </summary>
		public string CurSceneName
		{
			get;
			set;
		}
		/// <summary>
		/// 当前是否正在加载其他Scene
		/// </summary>
		public bool IsLoadingScene
		{
			get;
			set;
		}
		/// <summary>
		/// 正在加载的Scene
		/// </summary>
		public string LoadingSceneName
		{
			get;
			set;
		}
	

		/// <summary>
		/// 加载场景
		/// </summary>
		/// <param name="sceneName">场景名称</param>
		/// <param name="autoActivationScene">是否加载完成马上激活场景</param>
		public void LoadScene(string sceneName, bool autoActivationScene = true, G_VoidDelegate.WithObjectParamList loadSceneDone = null, string loadingScene = "")
		{
			// A call made while a scene is loading is ignored, including its callback.
			if (IsLoadingScene)
				return;
			// Clears both loaders so Update does not poll loaders left from a previous load.
			m_SceneLoader = null;
            m_LoadingSceneLoader = null;
			IsLoadingScene = true;
			m_bIsLoadedCallBack = false;
			m_bAutoActivationScene = autoActivationScene;
			LoadingSceneName = sceneName;
			m_LoadingSceneDone = loadSceneDone;
            // Without a loading scene, the target loads directly or after its asset bundle. With
            // one, the target load starts in Update once the loading scene is done.
            if (string.IsNullOrEmpty(loadingScene))
            {
                if (!G_AssetBundleSceneName.IsAssetBundleSceneName(sceneName))
                {
                    m_SceneLoader = new G_SceneLoader(sceneName, loadSceneDone);
                }
                else
                {
                    G_ResMgr.Instance().LoadAssetBundle(sceneName, LoadAssetBundleScene);
                }
            }
            else
              m_LoadingSceneLoader = new G_SceneLoader(loadingScene);
		}

        /// <summary>
        /// 加载AssetBundle场景
        /// </summary>
        public void LoadAssetBundleScene(UnityEngine.Object param, params object[] paramList)
        {
            // The bundle callback's arguments are unused. The name and callback stored by
            // LoadScene are used instead.
            m_SceneLoader = new G_SceneLoader(LoadingSceneName, m_LoadingSceneDone);
        }

		void Update()
		{
			// 正在加载耿加场景中
			if (IsLoadingScene)
			{
				// 加载完成，激活场景
				if (m_LoadingSceneLoader != null && m_LoadingSceneLoader.IsDone())
				{
					m_LoadingSceneLoader.ActivationScene();
					// CurSceneName reads "Loading" while the loading screen is shown.
					CurSceneName = "Loading";
					// 加载
                    if (!G_AssetBundleSceneName.IsAssetBundleSceneName(LoadingSceneName))
                    {
                        m_SceneLoader = new G_SceneLoader(LoadingSceneName, m_LoadingSceneDone);
                    }
                    else
                    {
                        G_ResMgr.Instance().LoadAssetBundle(LoadingSceneName, LoadAssetBundleScene);
                    }
					m_LoadingSceneLoader = null;
				}
				// 标记已经执行回掉
				if (!m_bIsLoadedCallBack && m_SceneLoader != null && m_SceneLoader.IsDone())
				{
					// 马上激活场景
					if (m_bAutoActivationScene)
						ActivationScene();
					// Without auto-activation, ActivationScene must be called before another
					// LoadScene is accepted. Marked before the callback, so a LoadScene made from
					// it keeps its own callback.
					m_bIsLoadedCallBack = true;
					m_SceneLoader.LoadDoneCallback();
				}
			}
		}

		/// <summary>
		/// 获取加载场景的进度
		/// </summary>
		public float GetLoadingSceneProgress()
		{
			// Reports 0 while the loading scene or a bundle is still loading, because
			// m_SceneLoader is still null then.
			if (m_SceneLoader != null)
				return m_SceneLoader.GetProgress() ;
			return 0;
		}

		/// <summary>
		/// 激活场景
		/// </summary>
		public void ActivationScene()
		{
			if (m_SceneLoader != null)
			{
				m_SceneLoader.ActivationScene();
				// This method ends the load state and updates CurSceneName to the loaded scene;
				// Update calls it when auto-activation is on.
				IsLoadingScene = false;
				CurSceneName = LoadingSceneName;
			}
		}
    }
}
