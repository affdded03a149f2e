/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForUpdateGoodsAmount as JSON text.
 */
using LitJson;
using G_Engine;

public class S2C_UpdateGoodsAmount
{
	public static readonly string msgName = "S2C_UpdateGoodsAmount";

	public S2C_UpdateGoodsAmount()
	{

	}
}
