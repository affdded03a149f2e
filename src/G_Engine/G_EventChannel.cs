namespace G_Engine
{
    /// <summary>
    /// 事件频道. Empty marks an unbound event and is rejected by G_Event and G_EventHandler.
    /// </summary>
    public enum G_EventChannel
    {
        Empty = 0,
        Global,
        Logic,
    }
}
