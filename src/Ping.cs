/*
 * Builds the heartbeat message {"Ping":{}}, which MSMgr sends back whenever a Pong message
 * arrives.
 */
using LitJson;

public class Ping
{
	private readonly JsonData jsonData = new JsonData();

	public static readonly string msgName = "Ping";

	/// <summary>
	/// 发送心跳包
	/// </summary>
	public JsonData CreatePingMsg()
	{
        jsonData[Ping.msgName] = JsonMapper.ToObject("{}");
        return jsonData;
	}
}
