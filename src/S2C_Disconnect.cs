/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForDisconnectConnect as text.
 */
using LitJson;

public class S2C_Disconnect
{
    public static readonly string msgName = "S2C_Disconnect";

    public S2C_Disconnect()
    {

    }
}
