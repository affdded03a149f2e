/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForShowTips as JSON text.
 */
using LitJson;

public class S2C_ShowTips
{
    public static readonly string msgName = "S2C_ShowTips";

    public S2C_ShowTips()
    {

    }
}
