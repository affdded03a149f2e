/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForBrood as JSON text.
 */
using LitJson;
using G_Engine;

public class S2C_Brood
{
    public static readonly string msgName = "S2C_Brood";

    public S2C_Brood()
    {

    }
}
