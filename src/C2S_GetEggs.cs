/*
 * Builds the egg list request: a JSON object whose only key is C2S_GetEggs, with an empty object
 * as its value.
 */
using LitJson;

public class C2S_GetEggs
{
    public static readonly string msgName = "C2S_GetEggs";

    private readonly JsonData jsonData = new JsonData();

    public C2S_GetEggs()
    {

    }

    /// <summary>
    /// 发送获取宠物蛋包
    /// </summary>
    /// <returns></returns>
    public JsonData CreateGetEggsMsg()
    {
        jsonData[C2S_GetEggs.msgName] = JsonMapper.ToObject("{}");
        return jsonData;
    }
}
