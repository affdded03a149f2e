using LitJson;

/// <summary>
/// Produces {"C2S_Register":{"MobileCode","Phone","Password","SmsCode","InvitationCode","Lang"}}.
/// Repeated calls on one instance return the same object.
/// </summary>
public class C2S_Register
{
    public static readonly string msgName = "C2S_Register";

    private readonly JsonData jsonData = new JsonData();

    public C2S_Register()
    {

    }

    /// <summary>
    /// 发送注册: paramList is {mobileCode, phone, password, smsCode, invitationCode, lang}.
    /// </summary>
    /// <returns></returns>
    public JsonData CreateRegisterMsg(object[] paramList)
    {
        JsonData sData = new JsonData();
        sData["MobileCode"] = paramList[0].ToString();
        sData["Phone"] = paramList[1].ToString();
        sData["Password"] = paramList[2].ToString();
        sData["SmsCode"] = paramList[3].ToString();
        sData["InvitationCode"] = paramList[4].ToString();
        sData["Lang"] = paramList[5].ToString();
        jsonData[C2S_Register.msgName] = sData;
        return jsonData;
    }
}
