/*
 * Empty component: its Start and Update callbacks do nothing.
 */
using UnityEngine;

public class CodeTest: MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
