//存仓
public class C2S_Store
{
    public static readonly string msgName = "C2S_Store";

    private readonly G_LitJson.JsonData jsonData = new G_LitJson.JsonData();

    public C2S_Store()
    {

    }

    /// <summary>
    /// Returns the one JsonData this instance owns, keyed by msgName; each call replaces its PetId.
    /// </summary>
    public G_LitJson.JsonData CreateStoreMsg(string petId)
    {
        G_LitJson.JsonData para = new G_LitJson.JsonData();
        para["PetId"] = petId;

        jsonData[msgName] = para;

        return jsonData;
    }
}
