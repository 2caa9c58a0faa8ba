/*
 * Draws a wire box of size cube centred at pos in the editor.
 */
using UnityEngine;

public class GizmoDraw: MonoBehaviour {

	public Vector3 cube = Vector3.zero, pos = Vector3.zero;

	void OnDrawGizmos(){

		Gizmos.DrawWireCube(pos, cube);

	}
}
