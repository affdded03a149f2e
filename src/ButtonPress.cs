using UnityEngine;

public class ButtonPress : MonoBehaviour {

    [SerializeField]
    public UISprite NormalSprite;

    [SerializeField]
    public UISprite PressSprite;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// NGUI press callback: shows PressSprite while held and NormalSprite otherwise. Either sprite
    /// may be left unassigned.
    /// </summary>
    void OnPress(bool isPress)
    {
        if (PressSprite != null) {
            PressSprite.enabled = isPress;
        }
        if (NormalSprite != null)
        {
            NormalSprite.enabled = !isPress;
        }
    }
}
