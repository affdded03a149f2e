/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForUpdateFeedTimes as JSON text.
 */
using LitJson;
using G_Engine;

public class S2C_UpdateFeedTimes
{
	public static readonly string msgName = "S2C_UpdateFeedTimes";
	public S2C_UpdateFeedTimes()
	{

	}
}
