/*
 * Builds the feed request, a JSON object keyed by C2S_Feed holding PetId, SmsCode and NoPassword.
 * Repeated calls on one instance overwrite and return the same jsonData object.
 */
using LitJson;

public class C2S_Feed
{
    public static readonly string msgName = "C2S_Feed";

    private readonly JsonData jsonData = new JsonData();

    public C2S_Feed()
    {

    }

    /// <summary>
    /// 发送喂养
    /// </summary>
    /// <returns></returns>
    public JsonData CreateFeedMsg(string petId, string smsCode, bool noPassword)
    {
        JsonData sData = new JsonData();
        sData["PetId"] = petId;
        sData["SmsCode"] = smsCode;
        sData["NoPassword"] = noPassword;
        jsonData[C2S_Feed.msgName] = sData;
        return jsonData;
    }
}
