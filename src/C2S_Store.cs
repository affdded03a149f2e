/*
 * Wraps the pet id as PetId under the msgName key of the store request; every call refills and
 * returns the same jsonData instance.
 */
using LitJson;

//存仓
public class C2S_Store
{
    public static readonly string msgName = "C2S_Store";

    private readonly JsonData jsonData = new JsonData();

    public C2S_Store()
    {

    }

    public JsonData CreateStoreMsg(string petId)
    {
        JsonData para = new JsonData();
        para["PetId"] = petId;

        jsonData[msgName] = para;

        return jsonData;
    }
}
