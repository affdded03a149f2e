/*
 * Drives a falling-particle effect from the main screen's growth-stage flag. When the flag is set,
 * particles live 3 to 4 seconds for a 5 second window, and the flag is cleared so each stage
 * change triggers the effect once.
 */
using UnityEngine;
using Pat_Game;

public class UIC_Fall : MonoBehaviour
{
    private Particle2D m_pFall;

    //表示可飘落时间
    private float m_fDuration;

    void Start()
    {
        m_pFall = GetComponent<Particle2D>();
        m_pFall.minLifeTime = 0f;
        m_pFall.maxLifeTime = 0f;

        m_fDuration = 0f;
    }
    void Update()
    {
        if (G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").m_bChangePetGrowthStage)
        {
            m_pFall.minLifeTime = 3f;
            m_pFall.maxLifeTime = 4f;
            m_fDuration = 5;
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").m_bChangePetGrowthStage = false;           
        }

        // Once the window runs out, the lifetimes return to zero.
        if (m_fDuration > 0)
            m_fDuration -= Time.deltaTime;
        else
        {
            m_pFall.minLifeTime = 0f;
            m_pFall.maxLifeTime = 0f;
        }
    }
}
