/*
 * On click, opens the named screen of the set type through the UI manager, unless either is left
 * unset.
 */
using G_Engine;
using Pat_Game;
using UnityEngine;

public class ButtonChangeScreen : MonoBehaviour {
	
	[SerializeField] public UI_TYPE type;
	[SerializeField] public string name = string.Empty;
	
	void Start () {
		
	}
	
	void Update () {
		
	}

	public void OnClick() {
		if (type != UI_TYPE.none && name != string.Empty) {
			G_MonoSingleton<G_UIMgr>.Instance().OpenUI(name, true, type);
		}
	}
}
