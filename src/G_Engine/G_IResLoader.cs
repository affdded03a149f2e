using System.Collections;

namespace G_Engine
{
    /// <summary>
    /// 资源加载器. G_ResMgr keeps loaders by Name and polls IsDone; yielding one waits until it is done.
    /// </summary>
    public interface G_IResLoader : IEnumerator
    {
        string Name { get; set; }
        UnityEngine.Object GetResObj();
        bool IsDone();
        void LoadDoneCallback();
        void AddLoadDoneCallback(G_VoidDelegate.WithObjectParamList loadResDone, params object[] paramList);
        void Unload();
    }
}
