/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForRefreshNotifyTips as text.
 */
using LitJson;

public class S2C_Marquee
{
    public static readonly string msgName = "S2C_Marquee";

    public S2C_Marquee()
    {

    }
}
