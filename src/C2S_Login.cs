using LitJson;

/// <summary>
/// Produces {"C2S_Login":{...}}: a token login {"Phone","Token","Lang"} or a password login
/// {"MobileCode","Phone","Password","Lang"}. Repeated calls on one instance return the same object.
/// </summary>
public class C2S_Login
{
    public static readonly string msgName = "C2S_Login";

    private readonly JsonData jsonData = new JsonData();

    public C2S_Login()
    {

    }

    /// <summary>
    /// 发送凭据登录
    /// </summary>
    /// <returns></returns>
    public JsonData CreateTokenLoginMsg(string phone, string token, string lang)
    {
        JsonData sData = new JsonData();
        sData["Phone"] = phone;
        sData["Token"] = token;
        sData["Lang"] = lang;
        jsonData[C2S_Login.msgName] = sData;
        return jsonData;
    }

    /// <summary>
    /// 发送密码登录: paramList is {mobileCode, phone, password, lang}.
    /// </summary>
    /// <returns></returns>
    public JsonData CreatePasswordLoginMsg(object[] paramList)
    {
        JsonData sData = new JsonData();
        sData["MobileCode"] = paramList[0].ToString();
        sData["Phone"] = paramList[1].ToString();
        sData["Password"] = paramList[2].ToString();
        sData["Lang"] = paramList[3].ToString();
        jsonData[C2S_Login.msgName] = sData;
        return jsonData;
    }
}
