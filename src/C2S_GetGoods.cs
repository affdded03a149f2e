/*
 * Builds the goods list request: a JSON object whose only key is C2S_GetGoods, with an empty
 * object as its value.
 */
using LitJson;

public class C2S_GetGoods
{
    public static readonly string msgName = "C2S_GetGoods";

    private readonly JsonData jsonData = new JsonData();

    public C2S_GetGoods()
    {

    }

    /// <summary>
    /// 发送获取商品包
    /// </summary>
    /// <returns></returns>
    public JsonData CreateGetGoodsMsg()
    {
        jsonData[C2S_GetGoods.msgName] = JsonMapper.ToObject("{}");
        return jsonData;
    }
}
