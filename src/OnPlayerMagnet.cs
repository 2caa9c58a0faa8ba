/*
 * Spins its object about the vertical axis at 200 degrees per second.
 */
using UnityEngine;

public class OnPlayerMagnet : MonoBehaviour {
	

	// Update is called once per frame
	void Update () {
		transform.Rotate(0f,200f*Time.deltaTime,0f);
	}
}
