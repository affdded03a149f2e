/// <summary>
/// Holds only the key whose arrival makes MSMgr answer with a Ping.
/// </summary>
public class Pong
{
    public static readonly string msgName = "Pong";

    public Pong()
    {

    }
}
