using G_Engine;

/// <summary>
/// Client settings read from the text asset Resources/GConfig (JSON: GameVersion, VersionUrl,
/// ConsumptionSmsCodePath).
/// </summary>
public class GConfig
{
    private static string GetConfigString(string key)
    {
        return G_Json.GetJsonKeyString(G_Json.GetJsonPathString("GConfig"), key);
    }

    /// <summary>
    /// 客户端版本
    /// </summary>
    public static string GetGameVersionFromClient()
    {
        return GetConfigString("GameVersion");
    }

    /// <summary>
    /// 获取版本信息的地址
    /// </summary>
    public static string GetVersionUrl()
    {
        return GetConfigString("VersionUrl");
    }

    /// <summary>
    /// 消费短信验证码地址, e.g. httpUrl + "/GetConsumptionSmsCode?Phone=138...&MobileCode=86".
    /// </summary>
    public static string GetConsumptionSmsCodeUrl(string httpUrl, string phone, string mobileCode)
    {
        return httpUrl + GetConfigString("ConsumptionSmsCodePath") + "?Phone=" + phone + "&MobileCode=" + mobileCode;
    }
}
