/// <summary>
/// Key MSMgr.OnMessage matches to raise NetRecEventForFeed as JSON text.
/// </summary>
public class S2C_Feed
{
    public static readonly string msgName = "S2C_Feed";

    public S2C_Feed()
    {
    }
}
