/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForGetFreeFeedTimeLeft as text.
 */
using LitJson;
using G_Engine;

public class S2C_UpdateFreeFeedTimeLeft
{
	public static readonly string msgName = "S2C_UpdateFreeFeedTimeLeft";
	public S2C_UpdateFreeFeedTimeLeft()
	{

	}
}
