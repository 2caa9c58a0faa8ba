/*
 * Holds a light, an object and colour floats, with no behaviour.
 */
using UnityEngine;

public class TestTemp : MonoBehaviour {

	bool tmpBool;
	public Light mylight;
	public GameObject myGo;
	float rF, gF, bF;

}
