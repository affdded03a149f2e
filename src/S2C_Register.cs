/*
 * Key MSMgr.OnMessage matches to raise NetRecEventForRegister as JSON text.
 */
using UnityEngine;

public class S2C_Register
{
	public static readonly string msgName = "S2C_Register";
	public S2C_Register()
    {
    }
}
