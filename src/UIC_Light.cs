/*
 * Shows a starlight particle effect only while the main screen's CanShowStarlight returns true,
 * checking it every frame and otherwise setting the particle lifetimes to zero. The object
 * deactivates itself in Awake.
 */
using UnityEngine;
using Pat_Game;

public class UIC_Light : MonoBehaviour
{
    private Particle2D m_pLight;

    void Awake()
    {
        gameObject.SetActive(false);
    }

    void Start()
    {
        m_pLight = GetComponent<Particle2D>();
        m_pLight.minLifeTime = 0f;
        m_pLight.maxLifeTime = 0f;
    }
    void Update()
    {
        if (G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").CanShowStarlight())
        {
            m_pLight.minLifeTime = 0.3f;
            m_pLight.maxLifeTime = 4f;
        }
        else
        {
            m_pLight.minLifeTime = 0f;
            m_pLight.maxLifeTime = 0f;
        }

    }
}
