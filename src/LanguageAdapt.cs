using UnityEngine;
using G_Engine;

public class LanguageAdapt : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnEnable()
    {
        // Only a stored "0" swaps the atlas. A missing key defaults to "1", so the sprite keeps
        // its own atlas.
        if (PlayerPrefs.GetString(G_LocalPath.LanguageOption_key, "1") == "0")
        {
            gameObject.GetComponent<UISprite>().atlas = G_Localization.Language_Atlas;
        }
    }
}
