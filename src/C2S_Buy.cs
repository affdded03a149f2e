/*
 * Builds the purchase request, a JSON object keyed by C2S_Buy holding PetType, SmsCode and
 * NoPassword. Repeated calls on one instance overwrite and return the same jsonData object.
 */
using LitJson;

public class C2S_Buy
{
    public static readonly string msgName = "C2S_Buy";

    private readonly JsonData jsonData = new JsonData();

    public C2S_Buy()
    {

    }

    /// <summary>
    /// 发送购买
    /// </summary>
    /// <returns></returns>
    public JsonData CreateBuyMsg(int petType, string smsCode, bool noPassword)
    {
        JsonData sData = new JsonData();
        sData["PetType"] = petType;
        sData["SmsCode"] = smsCode;
        sData["NoPassword"] = noPassword;
        jsonData[C2S_Buy.msgName] = sData;
        return jsonData;
    }
}
