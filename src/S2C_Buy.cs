/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForBuyGoods as JSON text.
 */
using LitJson;
using G_Engine;

public class S2C_Buy
{
	public static readonly string msgName = "S2C_Buy";

    public S2C_Buy()
    {

    }
}
