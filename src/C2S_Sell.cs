/*
 * Wraps the pet id as PetId under the msgName key; every call refills and returns the same
 * jsonData instance.
 */
using LitJson;

//出售
public class C2S_Sell
{
    public static readonly string msgName = "C2S_Sell";

    private readonly JsonData jsonData = new JsonData();

    public C2S_Sell()
    {

    }

    public JsonData CreateSellMsg(string petId)
    {
        JsonData para = new JsonData();
        para["PetId"] = petId;

        jsonData[msgName] = para;

        return jsonData;
    }
}
