using System.Collections.Generic;
using G_Engine;
using LitJson;

public class GetAreaCodeConfig
{
    /// <summary>
    /// Reads the text asset AreaCodeConfig, a JSON array of "name:+code" entries such as
    /// "China:+86", in the order UI_AreaCode lists them.
    /// </summary>
    public static List<string> GetAreaCodeConfigData()
    {
        List<string> areaCodeList = new List<string>();

        foreach (JsonData areaCode in JsonMapper.ToObject(G_Json.GetJsonPathString("AreaCodeConfig")))
        {
            areaCodeList.Add(areaCode.ToString());
        }
        return areaCodeList;
    }
}
