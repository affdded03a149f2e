/*
 * Builds the free-feed-time-left request for one pet, wrapping {"PetId": petId} under the
 * C2S_GetFreeFeedTimeLeft key; each call on one instance reuses the same jsonData object.
 */
using LitJson;

public class C2S_GetFreeFeedTimeLeft
{
    public static readonly string msgName = "C2S_GetFreeFeedTimeLeft";

    private readonly JsonData jsonData = new JsonData();

    public C2S_GetFreeFeedTimeLeft()
    {

    }

    /// <summary>
    /// 发送获取免费喂养剩余时间包
    /// </summary>
    /// <returns></returns>
    public JsonData CreateGetFreeFeedTimeLeftMsg(string petId)
    {
        JsonData sData = new JsonData();
        sData["PetId"] = petId;
        jsonData[C2S_GetFreeFeedTimeLeft.msgName] = sData;
        return jsonData;
    }
}
