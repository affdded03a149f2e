/*
 * Empty singleton; the private constructor stops other code from using new.
 */
using G_Engine;
using UnityEngine;

public class MainScreenManager : G_Singleton<MainScreenManager>
{

    private MainScreenManager()
    {

    }
}
