/*
 * Keeps one process-wide list of scene names that callers register as coming from asset bundles,
 * and answers whether a given name was registered. Null or empty names are never stored and never
 * match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace G_Engine
{
    /// <summary>
    /// 本类主要用来维护 资源包内的SceneName
    /// 并提供对比方法 用以分辨是否为资源包内的场景
    /// </summary>
    public class G_AssetBundleSceneName
    {
        /// <summary>
        /// 初始化AssetBundleSceneName
        /// </summary>
        public static void InitAssetBundleSceneName()
        {

        }

        /// <summary>
        /// 判断传入的场景名称是否为资源包内的场景
        /// </summary>
        /// <param name="sceneName"></param>
        /// <returns></returns>
        public static bool IsAssetBundleSceneName(string sceneName)
        {
            if (string.IsNullOrEmpty(sceneName))
            {
                return false;
            }

            // The lookup scans the list and compares strings exactly, so names that differ only in
            // case count as different scenes.
            if (m_AssetBundleSceneNameList.Contains(sceneName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 添加资源包场景名
        /// </summary>
        /// <param name="sceneName"></param>
        public static void AddAssetBundleSceneName(string sceneName)
        {
            if (string.IsNullOrEmpty(sceneName))
            {
                return;
            }

            // The Contains check stores each name once, so registering the same scene twice has no
            // effect.
            if (!m_AssetBundleSceneNameList.Contains(sceneName))
            {
                m_AssetBundleSceneNameList.Add(sceneName);
            }
        }

        /// <summary>
        /// 资源包内的场景名称列表
        /// </summary>
        private static List<string> m_AssetBundleSceneNameList = new List<string>();
    }
}
