/*
 * Widens the object on screens narrower than 250 px, and re-checks the width every frame.
 */
using UnityEngine;

public class resolution : MonoBehaviour {

	
	private float height;
	private float width;
	private  float xup ;
	public float x =0.5f;

	void Start(){
		// The x scale is stored once at start, so each frame sets the same widened value instead
		// of adding to it.
		xup = transform.localScale.x;
	}
	// Update is called once per frame
	void Update () {
		if(Screen.width < 250){
			Debug.Log(Screen.width);
			// Example: an authored x scale of 1 becomes 1.5 with the default x of 0.5. The width
			// is also logged every frame while the screen is narrow.
			transform.localScale = new Vector3 (xup+x,transform.localScale.y,transform.localScale.z);
			
		}

	}
}
