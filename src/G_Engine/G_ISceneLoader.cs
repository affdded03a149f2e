using System.Collections;

namespace G_Engine
{
    /// <summary>
    /// 场景加载器. Progress runs 0 to 100; the scene shows only after ActivationScene.
    /// </summary>
    public interface G_ISceneLoader : IEnumerator
    {
        string Name { get; set; }
        bool IsDone();
        float GetProgress();
        void ActivationScene();
        void LoadDoneCallback();
        void AddLoadDoneCallback(G_VoidDelegate.WithObjectParamList loadResDone, params object[] paramList);
    }
}
