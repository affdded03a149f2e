//出售
public class S2C_Sell
{
    /// <summary>
    /// Message name for this sell message; the class has no other fields.
    /// </summary>
    public static readonly string msgName = "S2C_Sell";

    public S2C_Sell()
    {

    }
}
