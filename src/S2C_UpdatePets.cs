/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForUpdatePets with a JsonData object.
 */
using LitJson;
using G_Engine;

public class S2C_UpdatePets
{
    public static readonly string msgName = "S2C_UpdatePets";

    public S2C_UpdatePets()
	{

	}
}
