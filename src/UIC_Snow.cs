/*
 * Drives three snow particle layers from random starting spawn rates, then from five seconds in
 * and every ten seconds after, shifts each rate by a tenth of its start, always in the one
 * direction picked at startup.
 */
using G_Engine;
using Pat_Game;
using UnityEngine;

public class UIC_Snow : MonoBehaviour {
	
	[SerializeField] private Particle2D m_pSnowLayer1;
	[SerializeField] private Particle2D m_pSnowLayer2;
	[SerializeField] private Particle2D m_pSnowLayer3;

	private float m_fSpwnRate1;
	private float m_fSpwnRate2;
	private float m_fSpwnRate3;

	private bool m_bMore;
	
	void Start () {
		m_pSnowLayer1.spwnRate = Random.Range(0.5f, 1f);
		m_pSnowLayer2.spwnRate = Random.Range(0.1f, 0.25f);
		m_pSnowLayer3.spwnRate = Random.Range(0.01f, 0.05f);

		// Step size per layer, e.g. a start of 0.8 gives steps of 0.08.
		m_fSpwnRate1 = m_pSnowLayer1.spwnRate / 10f;
		m_fSpwnRate2 = m_pSnowLayer2.spwnRate / 10f;
		m_fSpwnRate3 = m_pSnowLayer3.spwnRate / 10f;
		
		Debug.Log("m_fSpwnRate1 : " + m_fSpwnRate1);
		Debug.Log("m_fSpwnRate2 : " + m_fSpwnRate2);
		Debug.Log("m_fSpwnRate3 : " + m_fSpwnRate3);

		// About an even chance; true makes every layer thin out over time, false makes every layer
		// thicken.
		m_bMore = Random.Range(0f, 10f) < 5;
		Debug.Log(" m_bMore : " + m_bMore);

		InvokeRepeating("ChangeSnow", 5, 10);
	}

	private void ChangeSnow() {
		// The limit is half the starting rate, so a thinning layer stops after about five steps,
		// while a thickening one stays above it and keeps growing.
		if (m_pSnowLayer1.spwnRate > m_fSpwnRate1 * 5f) {
			if (m_bMore) {
				m_pSnowLayer1.spwnRate -= m_fSpwnRate1;
			}
			else {
				m_pSnowLayer1.spwnRate += m_fSpwnRate1;
			}
		}

		if (m_pSnowLayer2.spwnRate > m_fSpwnRate2 * 5f) {
			if (m_bMore) {
				m_pSnowLayer2.spwnRate -= m_fSpwnRate2;
			}
			else {
				m_pSnowLayer2.spwnRate += m_fSpwnRate2;
			}
		}

		if (m_pSnowLayer3.spwnRate > m_fSpwnRate3 * 5f) {
			if (m_bMore) {
				m_pSnowLayer3.spwnRate -= m_fSpwnRate3;
			}
			else {
				m_pSnowLayer3.spwnRate += m_fSpwnRate3;
			}
		}
		
		Debug.Log("m_pSnowLayer1.spwnRate : " + m_pSnowLayer1.spwnRate);
		Debug.Log("m_pSnowLayer2.spwnRate : " + m_pSnowLayer2.spwnRate);
		Debug.Log("m_pSnowLayer3.spwnRate : " + m_pSnowLayer3.spwnRate);
	}
	
	void Update () {
		
	}
}
