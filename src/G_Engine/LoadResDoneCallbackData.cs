/*
 * Pairs a load-done callback with the parameters to pass back to it, held by the loaders until
 * loading ends.
 */
namespace G_Engine
{
    public class LoadResDoneCallbackData
    {
        public G_VoidDelegate.WithObjectParamList OnLoadResDoneCallback;
        public object[] ParamList;

        public LoadResDoneCallbackData(G_VoidDelegate.WithObjectParamList callback,object[] paramlist)
        {
            OnLoadResDoneCallback = callback;
            ParamList = paramlist;
        }
    }
}
