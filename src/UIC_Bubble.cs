/*
 * Holds the attached Particle2D's particle lifetimes at zero from Start, then sets them to a 2 to
 * 3 second range on every frame.
 */
using UnityEngine;

public class UIC_Bubble : MonoBehaviour
{
    private Particle2D m_pBubble;

    void Start()
    {
        m_pBubble = GetComponent<Particle2D>();
        m_pBubble.minLifeTime = 0f;
        m_pBubble.maxLifeTime = 0f;

    }
    void Update()
    {
        m_pBubble.minLifeTime = 2f;
        m_pBubble.maxLifeTime = 3f;
    }
}
