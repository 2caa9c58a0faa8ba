/*
 * On screens narrower than 250 px, adds 0.2 to the object's y scale once at start.
 */
using UnityEngine;

public class LoadingScreenResolution : MonoBehaviour
{
	void Start ()
	{
		if (Screen.width < 250) {
			transform.localScale = new Vector3 (transform.localScale.x,transform.localScale.y + 0.2f,transform.localScale.z);
					
		}
	}
}
