/*
 * Shows a pet speech bubble while the main screen allows it: each ten seconds of allowed time, a
 * one-in-three roll fades in a random localized line, otherwise any visible bubble fades out.
 */
using G_Engine;
using Pat_Game;
using UnityEngine;

public class UIC_Pet : MonoBehaviour {
	[SerializeField] public Transform petTalk;
	[SerializeField] public UILabel petTalkLabel;

	private float totalTime;

	void Start () {
		petTalk.gameObject.AddComponent<TweenAlpha>();
		petTalk.gameObject.SetActive(false);

		petTalkLabel.text = string.Empty;
	}

	private void PlayPetTalk() {
		totalTime += Time.deltaTime;
		if (totalTime >= 10f) {
			// Integer Random.Range excludes the upper bound, so this yields 1, 2 or 3.
			int rand = Random.Range(1, 4);
			if (rand == 1) {
				Talk();
			}
			else {
				Clear();
			}
			totalTime = 0f;
		}
	}

	private void UpdatePetTalk() {
		PlayPetTalk();
	}
	
	void Update () {
		if (G_MonoSingleton<G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").CanStartPetTalk()) {
			UpdatePetTalk();
		}
	}

	public void Clear() {
		if (petTalk.gameObject.activeSelf) {
			G_Tween.fadeOut(petTalk.gameObject, 0.5f);
		}
	}

	public void Talk() {
		petTalk.gameObject.SetActive(true);
		// Keys end in 1 through 18, since the upper bound 19 is excluded.
		petTalkLabel.text = G_Localization.GetLocalization("Language_PetTalk" + Random.Range(1, 19));
		G_Tween.fadeIn(petTalk.gameObject, 0.5f);
	}

}
