namespace G_Engine
{
    /// <summary>
    /// 应用程序 单例. Hosts the coroutines of classes that are not MonoBehaviours (G_Timer, the loaders).
    /// </summary>
    public class G_App : G_MonoSingleton<G_App>
    {
    }
}
