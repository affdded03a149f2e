/*
 * Builds the hatch request sent through MSMgr.SendWebSocket: one JSON object keyed by C2S_Brood
 * holding the egg id, e.g. {"C2S_Brood":{"EggId":"e1"}}.
 */
using LitJson;

public class C2S_Brood
{
    public static readonly string msgName = "C2S_Brood";

    private readonly JsonData jsonData = new JsonData();

    public C2S_Brood()
    {

    }

    /// <summary>
    /// 发送孵化
    /// </summary>
    /// <returns></returns>
    public JsonData CreateBroodMsg(string eggId)
    {
        JsonData sData = new JsonData();
        sData["EggId"] = eggId;
        jsonData[C2S_Brood.msgName] = sData;
        return jsonData;
    }
}
