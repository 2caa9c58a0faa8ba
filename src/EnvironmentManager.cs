/*
 * Leapfrogs terrain pieces ahead of the player. When a terrain sensor reports, another randomly
 * chosen terrain piece is moved to the reporting piece's position plus terrainHeight on z. Any
 * exception is caught and logged, so a failed swap leaves the terrain where it was.
 */
using System;
using UnityEngine;

public class EnvironmentManager : MonoBehaviour
{
	public NextTerrainSensor[] terrainSensors;			//list of terrain game objects
	/// <summary>
	/// Z spacing between consecutive terrain pieces; each piece's parent is moved, not the sensor
	/// itself.
	/// </summary>
	public float terrainHeight = 2900f;
	private Vector3 nextPoint = Vector3.zero;			//next terrain where terrain will be positioned

	/// <summary>
	/// Example: a sensor whose parent is at z 5800 moves another random piece's parent to z 8700.
	/// The loop draws again until the chosen sensor differs from the caller.
	/// </summary>
	public void SwapRandomTerrain(NextTerrainSensor terrainSen)
	{
		try	{
			NextTerrainSensor randomSnsr;
			do{
					randomSnsr = terrainSensors[UnityEngine.Random.Range(0, terrainSensors.Length)];
			}while(randomSnsr == terrainSen);

			nextPoint = terrainSen.transform.parent.position;			// Distance between 2 terrain...
			nextPoint.z +=  terrainHeight;
			
			
			randomSnsr.transform.parent.position = nextPoint;			// reposition the next terrain!
		}		
		catch(Exception e)	{
			Debug.Log(e.Message + " @ error happen while swapping the terrain!");
		}
	}
}
