/*
 * On screens narrower than 250 px, adds 0.5 to the object's x scale once at start. Wider screens
 * keep the authored scale.
 */
using UnityEngine;

public class OtherScreenResolution : MonoBehaviour
{
	void Start ()
	{
				if (Screen.width < 250) {
						transform.localScale = new Vector3 (transform.localScale.x + 0.5f,
                                          transform.localScale.y,
                                          transform.localScale.z);
					
				}
	}
}
