/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForLogin as JSON text.
 */
using LitJson;
using G_Engine;

public class S2C_Login
{
	public static readonly string msgName = "S2C_Login";

    public S2C_Login()
    {
    }
}
