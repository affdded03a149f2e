//存仓
public class S2C_Store
{
    /// <summary>
    /// Message name for this store message; the class has no other fields.
    /// </summary>
    public static readonly string msgName = "S2C_Store";

    public S2C_Store()
    {

    }
}
