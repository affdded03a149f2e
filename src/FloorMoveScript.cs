/*
 * Scrolls the object left one unit per second, snapping local x back to 0 past -3.90 so it loops.
 */
using UnityEngine;

public class FloorMoveScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	private void Update()
	{
		if (this.transform.localPosition.x < -3.90f)
		{
			this.transform.localPosition = new Vector3(0, this.transform.localPosition.y, this.transform.localPosition.z);
		}
		this.transform.Translate(-Time.deltaTime, 0, 0);
	}
}
