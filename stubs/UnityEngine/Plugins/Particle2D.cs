// Stand-in for the Particle2D effect component (outside code the game used): holds the fields the effects set.
using UnityEngine;

public class Particle2D : MonoBehaviour
{
    public float maxLifeTime, minLifeTime, spwnRate;
}
