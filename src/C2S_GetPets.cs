/*
 * Builds the pet list request, wrapping {"State": state} under the C2S_GetPets key; the state
 * number is passed through unchanged.
 */
using LitJson;

public class C2S_GetPets
{
    public static readonly string msgName = "C2S_GetPets";

    private readonly JsonData jsonData = new JsonData();

    public C2S_GetPets()
    {

    }

    /// <summary>
    /// 发送获取宠物包
    /// </summary>
    /// <returns></returns>
    public JsonData CreateGetPetsMsg(int state)
    {
        JsonData sData = new JsonData();
        sData["State"] = state;
        jsonData[C2S_GetPets.msgName] = sData;
        return jsonData;
    }
}
