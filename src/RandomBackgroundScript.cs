using UnityEngine;

public class RandomBackgroundScript : MonoBehaviour {
    /// <summary>
    /// Needs at least one sprite. Integer Random.Range excludes the upper bound.
    /// </summary>
    public Sprite[] Backgrounds;
    
	// Use this for initialization
	void Start () {
        // Selecting a random Sprite to display as Background
        (GetComponent<Renderer>() as SpriteRenderer).sprite = Backgrounds[Random.Range(0, Backgrounds.Length)];
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
