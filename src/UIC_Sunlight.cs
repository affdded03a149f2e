/*
 * Each frame, enables the sunlight particles with 3 to 6 second lifetimes while the main screen
 * reports starlight can't show, else disables them.
 */
using G_Engine;
using Pat_Game;
using UnityEngine;

public class UIC_Sunlight : MonoBehaviour {
	
	private Particle2D m_pSunlight;
	
	private void Awake() {
		// Starts deactivated, so Start and Update wait until something activates the object.
		this.gameObject.SetActive(false);
	}
	
	void Start () {
		m_pSunlight = this.GetComponent<Particle2D>();
		m_pSunlight.minLifeTime = 0;
		m_pSunlight.maxLifeTime = 0;
		m_pSunlight.enabled = false;
	}
	
	void Update () {
		if (!G_MonoSingleton<G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").CanShowStarlight()) {
			m_pSunlight.enabled = true;
			m_pSunlight.minLifeTime = 3;
			m_pSunlight.maxLifeTime = 6;
		}
		else {
			m_pSunlight.enabled = false;
			m_pSunlight.minLifeTime = 0;
			m_pSunlight.maxLifeTime = 0;
		}
	}
}
