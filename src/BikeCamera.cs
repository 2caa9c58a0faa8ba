/*
 * Chase camera that follows the bike from behind and above in LateUpdate, after the bike has
 * moved. It rolls slightly with the bike's sideways position, pulls back and clamps itself when
 * the ride ends by law-breaking or by running out of fuel, and jitters while the bike's ShakeTime
 * is set. Nothing is updated while the game is paused with timeScale 0.
 */
using UnityEngine;
 
public class BikeCamera : MonoBehaviour
{
	
	public Transform target;
	
	public BikeFSM bike;

	public GameObject sky;
 
	/// <summary>
	/// Z offset from the target; a negative value puts the camera behind it. It only shrinks,
	/// during end-of-ride pull-back.
	/// </summary>
	public float distance = -74f;
 
	public float height = 61f;			
	
	private Vector3 vev = new Vector3 ();
	
	/// <summary>
	/// The context-menu entry also lets this update run by hand from the editor.
	/// </summary>
	[ContextMenu("Execute")]
	private void LateUpdate()
	{
		
		if (target && Time.timeScale != 0)
		{ 

			// pass the camera
			Vector3 camPos = transform.position;

			// keep the height value, otherwise it will shake with <target.position.y>
			// chooses standart height!
			if (!bike.isCrashed) 
			{
				// After a crash, the y from the last frame is kept, so the camera stops following
				// the bike's height.
				camPos.y = target.position.y + height;
			}
			
			// take the positions!
			camPos.x = target.position.x * 0.8f;


			if(bike.BrokeTheLaw || bike.EndByGas)
			{
				// This compares the camera's z from the last frame. The camera backs off by 0.05
				// per frame until it is 100 units behind the target.
				if(camPos.z > target.position.z - 100f) distance -=0.05f;
				// Keeps the camera within x −6 to 6 and y 0 to 20 once the ride has ended.
				camPos.x = Mathf.Clamp(camPos.x, -6, 6);
				camPos.y = Mathf.Clamp(camPos.y, 0, 20);
			}
			camPos.z = target.position.z + distance;

			// get euler and pass the z angle, also illusion!
			Vector3 ang = transform.rotation.eulerAngles;
			// The roll is 0.65 degrees per unit of sideways offset; for example, a target at x 4
			// gives 2.6 degrees.
			ang.z = target.position.x * 0.65f;

			transform.rotation = Quaternion.Euler(ang);
			
			transform.position = camPos;
			
			// SHAKE CAMERA IF BIKE HIT THINGS
			if (bike.ShakeTime)
			{
				// Adds a random offset of up to 0.3 units to the position set above, fresh every
				// frame while ShakeTime is true.
				transform.localPosition = camPos + Random.insideUnitSphere * 0.3f;
			}
 		}

	}
}
