/*
 * Moves four reusable track pieces and twelve patch-world pieces ahead of the player, so the road
 * never ends. PlaceNexTrack takes the current track and a start point, places a patch world there
 * and the next track 256 units further on z, and chooses the next track at random among the other
 * three. Every placement also re-spawns pickups through VehicleManager. VehicleMngr must be set
 * first; VehicleManager.Start does this.
 */
using UnityEngine;
public class TrackManager : MonoBehaviour
{
	public GameObject		track_A;					// a Usual tracks.
	public GameObject		track_B;
	public GameObject		track_C;
	public GameObject		track_D;
	public GameObject[]		PatchWorlds;
	private VehicleManager	vehicleMngr;

	public enum TrackName
	{
		/// <summary>
		/// None leads to no track placement in PlaceNexTrack, although the pickups are still
		/// re-spawned.
		/// </summary>
		None = 0, Track_A, Track_B, Track_C, Track_D 
	}

	/// <summary>
	/// Set by VehicleManager.Start. All placement methods call through it, so it must be set before
	/// they run.
	/// </summary>
	public VehicleManager VehicleMngr
	{
		get{return vehicleMngr;}
		set{vehicleMngr = value;}
	}

	/// <summary>
	/// The pickups are re-spawned before any track is moved, on every call including
	/// TrackName.None.
	/// </summary>
	public void PlaceNexTrack(Vector3 startPoint, TrackName CurrentTrackName)
	{
		vehicleMngr.PlacePickupRandomlyOnTrack();	// place the pickups ahead of the player
		vehicleMngr.PlacePickup1RandomlyOnTrack ();
		// Integer Range excludes the upper bound, so the result is 0, 1 or 2, picking one of the
		// three other tracks with equal chance.
		int random = Random.Range(0, 3);
		// The patch index is 3 times (track number minus 1) plus random, so PatchWorlds needs at
		// least 12 entries. For example, Track_C with random 1 uses index 7 and moves track_B.
		switch (CurrentTrackName)	{

				case TrackName.Track_A:

						switch (random){
								// The patch sits on the ground at y 0, and the track is raised to
								// y 0.5 and moved 256 units forward. startPoint is a copy, so the
								// caller's vector is unchanged.
								case 0: 	startPoint.y =0;
									PatchWorlds [0].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_B.transform.position = startPoint;
									break;
								case 1:		startPoint.y =0;
									PatchWorlds [1].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_C.transform.position = startPoint;
									break;
								case 2:		startPoint.y =0;
									PatchWorlds [2].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256f;	// vertical distance between tracks!
									track_D.transform.position = startPoint;
									break;
						}
						break;			

				case TrackName.Track_B:

						switch (random){
								case 0: 	startPoint.y =0;
									PatchWorlds [3].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_A.transform.position = startPoint;
									break;
								case 1:		startPoint.y =0;
									PatchWorlds [4].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_C.transform.position = startPoint;
									break;
								case 2:		startPoint.y =0;
									PatchWorlds [5].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_D.transform.position = startPoint;
									break;
						}
						break;

				case TrackName.Track_C:

						switch (random){
								case 0: 	startPoint.y =0;
									PatchWorlds [6].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_A.transform.position = startPoint;
									break;
								case 1:		startPoint.y =0;
									PatchWorlds [7].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_B.transform.position = startPoint;
									break;
								case 2:		startPoint.y =0;
									PatchWorlds [8].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_D.transform.position = startPoint;
									break;
						}
						break;

				case TrackName.Track_D:

						switch (random){
								case 0: 	startPoint.y =0;
									PatchWorlds [9].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_A.transform.position = startPoint;
									break;
								case 1:		startPoint.y =0;
									PatchWorlds [10].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_B.transform.position = startPoint;
									break;
								case 2:		startPoint.y =0;
									PatchWorlds [11].transform.position = startPoint;
									startPoint.y =0.5f;
									startPoint.z += 256.0f;	// vertical distance between tracks!
									track_C.transform.position = startPoint;
									break;
						}
						break;
		}
	}

	/// <summary>
	/// Places track_B at the given point, raised to y 0.5, and re-spawns the pickups. If track_B is
	/// not assigned, it does nothing.
	/// </summary>
	public void Position_B_Before_A(Vector3 startPoint){
		if (track_B) {

						startPoint.y = 0.5f;
						track_B.transform.position = startPoint;
						vehicleMngr.PlacePickupRandomlyOnTrack(); 
						vehicleMngr.PlacePickup1RandomlyOnTrack ();		
				}
	}

	/// <summary>
	/// Same as Position_B_Before_A, but for track_C.
	/// </summary>
	public void Position_C_Before_B(Vector3 startPoint){
		if (track_C) {

						startPoint.y = 0.5f;
						track_C.transform.position = startPoint;
						vehicleMngr.PlacePickupRandomlyOnTrack();	
						vehicleMngr.PlacePickup1RandomlyOnTrack ();
				}
	}
	/// <summary>
	/// Same as Position_B_Before_A, but for track_D.
	/// </summary>
	public void Position_D_Before_C(Vector3 startPoint){
		if (track_D) {

						startPoint.y = 0.5f;
						track_D.transform.position = startPoint;
						vehicleMngr.PlacePickupRandomlyOnTrack();	
						vehicleMngr.PlacePickup1RandomlyOnTrack ();
				}
	}
	/// <summary>
	/// Same as Position_B_Before_A, but for track_A.
	/// </summary>
	public void Position_A_Before_D(Vector3 startPoint){
		if (track_A) {

						startPoint.y = 0.5f;
						track_A.transform.position = startPoint;
						vehicleMngr.PlacePickupRandomlyOnTrack(); 
						vehicleMngr.PlacePickup1RandomlyOnTrack ();		
				}
	}
}
