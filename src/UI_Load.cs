/*
 * Drives a loading screen in two phases: it first loads an AssetBundle asynchronously from
 * StreamingAssets and shows that progress, then starts loading MainScene through the scene manager
 * and shows scene progress with staged status text. Once the scene-load callback fires, Update
 * activates the scene and the bundle and request are handed to GDMgr.
 */
using UnityEngine;
using System.Collections;
using G_Engine;
using System;
using System.IO;

/// Load scene for loading.
public class UI_Load : G_BaseUI
{
    [SerializeField]
    private UISlider m_uLoadingBar;

    [SerializeField]
    private UILabel m_uLoadingDes;

    private bool m_bLoadSceneDone;
    private bool m_bStartLoadScene;
    private bool m_bLoadSceneScheduled;
    private AssetBundle m_auAssetBundle;
    private AssetBundleCreateRequest m_auABRequest;

    void Start()
    {
        G_App.Instance().StartCoroutine(LoadAssetBundleAsync());
    }

    void Update()
    {
        if(!m_bStartLoadScene)
        {
          // The request is already assigned here because the coroutine runs up to its first yield
          // inside Start.
          m_uLoadingBar.value = m_auABRequest.progress;
          m_uLoadingDes.text = "正在加载资源...";
          if (m_auABRequest.isDone && !m_bLoadSceneScheduled)
          {
            // Since isDone stays true, this flag keeps LoadScene from being scheduled on every
            // later frame.
            m_bLoadSceneScheduled = true;
            G_Timer.ExecuteAfterSeconds(0.2f, LoadScene);
          }
        }

        if (m_bStartLoadScene)
        {
          // Scene progress arrives on a 0–100 scale; for example, 45 becomes 0.45.
          m_uLoadingBar.value = G_SceneMgr.Instance().GetLoadingSceneProgress() / 100f;

          // Exactly 0.1, 0.5 or 1 match none of these ranges, so the previous text stays.
          if (m_uLoadingBar.value < 0.1f)
          {
            m_uLoadingDes.text = "加载中...";
          }
          if (m_uLoadingBar.value > 0.1f && m_uLoadingBar.value < 0.5f)
          {
            m_uLoadingDes.text = "正在准备饲料...";
          }
          if (m_uLoadingBar.value > 0.5f && m_uLoadingBar.value < 1)
          {
            m_uLoadingDes.text = "正在捕捉宠物...";
          }

          if (m_bLoadSceneDone)
          {
            G_SceneMgr.Instance().ActivationScene();
          }
        }
    }

    IEnumerator LoadAssetBundleAsync()
    {
      m_auABRequest = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, "fptexture.unity3d"));
      yield return m_auABRequest;
      m_auAssetBundle = m_auABRequest.assetBundle;

      if (m_auAssetBundle == null)
      {
        Debug.Log("Failed to load AssetBundle!");
        yield break;
      }
    }

    void LoadSceneDone(UnityEngine.Object param, params object[] paramList)
    {
      m_bLoadSceneDone = true;
      GDMgr.Instance.m_aAssetBundle = m_auAssetBundle;
      GDMgr.Instance.m_aABRequest = m_auABRequest;
    }

    void LoadScene()
    {
        G_SceneMgr.Instance().LoadScene("MainScene", false, LoadSceneDone, string.Empty);
        m_bStartLoadScene = true;
    }
}
