/*
 * Spawns traffic and pickups ahead of the player by moving pre-placed objects, not by
 * instantiating them. One second after Start, trafficDensity vehicles are spread forward from the
 * bike. Each gets a random lane that differs from the previous one and a random vehicle that is
 * not yet ready, and some of them turn on a lane-crossing sensor. The pickup methods move the coin
 * groups, magnet and invincibility box to random lanes and distances ahead; TrackManager calls
 * them on every track placement. Start also links this object to the TrackManager on the same
 * GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class VehicleManager : MonoBehaviour
{
	
	public bool emptyTests;									// used to empty spwan for testing purposes  ;-)
	public GameObject	 	playerBike;						//  instantiated bike script to get info from!

	public GameObject	 	pickup;							// Magnet Prefab which picks up gold, destroy on collision

	public GameObject 		pickup1;						// gas pickup...

	public GameObject		Magnet;							// Magnet! Picked up by player

	public GameObject		InvinciblePickUp;
	/// <summary>
	/// Number of vehicles placed in the first pass; it must not exceed vehicles.Count, or placement
	/// is skipped.
	/// </summary>
	public int 				trafficDensity = 30;

	public float  			overTakeDistance = 6f;

	public List<GameObject>	vehicles = new List<GameObject>();	//	hand collected prefabs which instanted in the scene!
	
	public float spawnStartPoint = 128f;				// spawn point of the cars
	
	private TrackManager	trackMngr;

	/// <summary>
	/// Output of ChooseRandonLane, read by PlaceNCarsRandomlyOnTrack as the vehicle's x.
	/// </summary>
	private float			laneValue;
	
	private GameObject		randomVehicle;				// single spawned vehicle

	/// <summary>
	/// Starts at 0, which is never a lane number, so the first lane choice is unrestricted.
	/// </summary>
	private int 			prevRandNum;
	
	/// <summary>
	/// Gap ahead of the bike before the first car. It is 70 for the first pass and 220 for every
	/// later pass.
	/// </summary>
	private int				dist = 70;					// the distance between 2 vehicles.

	// Use this for initialization
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;	// don;t sleep my phone
		
		// TrackManager must be on the same GameObject; if it is missing, an error is logged and
		// track placement cannot reach this object.
		trackMngr = this.gameObject.GetComponent<TrackManager>();
		
		if(trackMngr == null)
			Debug.LogError("TRACK MANAGER IS NOT FOUND ON THIS !");
		else
			trackMngr.VehicleMngr = this;
		
		
		// With emptyTests set, no traffic is placed at start.
		if(!emptyTests)		// initial place on play
			StartCoroutine(PlaceVehiclesFirstTime());

	
	}

	IEnumerator PlaceVehiclesFirstTime()
	{
		// The one-second wait lets the scene, including the bike position, settle before cars are
		// placed relative to it.
		yield return new WaitForSeconds(1.0f);

		// Place on multiple lanes, Order is built into the method, you only decide traffic density!
		PlaceNCarsRandomlyOnTrack (trafficDensity);	
		
	}

	public void ChooseRandonLane()
	{
		int LaneRandNo =0;
		
		// pick a lane other than the previous one
		do
		{
			// Integer Range gives 1 to 3. The loop repeats until the lane differs from the last
			// one, so two cars in a row never share a lane.
			LaneRandNo = UnityEngine.Random.Range(1,4);		// 1 start , 4 finish!
		} 
		while(LaneRandNo == prevRandNum);
		
		switch(LaneRandNo)
		{
			// Lane 1 is x −5.5 to −3, lane 2 is −1 to 1 and lane 3 is 3 to 5.5. The jitter inside
			// each lane keeps rows from lining up.
			case 1: laneValue = UnityEngine.Random.Range(-5.5f,-3f);			// tweak x values slightly.
				break;
			case 2: laneValue = UnityEngine.Random.Range(-1f,1f);				//  assign lane value.
				break;

			case 3: laneValue = UnityEngine.Random.Range(3f,5.5f);				//  assign lane value.
				break;
				
			default: laneValue = 0;
				Debug.LogError("Random number is out of track's number!!");
				break;					//  assign lane value.

			
		}
		// remember the previous lane number
		prevRandNum = LaneRandNo;
	}
		
		
	/// <summary>
	/// The result is left in randomVehicle. Indices are drawn until the entry is non-null and its
	/// Vehicle reports not ready. Errors are only logged, and randomVehicle then keeps its previous
	/// value.
	/// </summary>
	public void ChooseRandomVehicleFromTheList_Recursive()
	{
		try{
				int randomIndex = -1;
				
				// skip the vehicles which are in `ready` condition!
				do
				{
					
					randomIndex = UnityEngine.Random.Range(0, vehicles.Count);
					
				}while(vehicles[randomIndex] == null || vehicles[randomIndex].GetComponent<Vehicle>().CheckReady() == true);
					
				randomVehicle = vehicles[randomIndex];
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
		}

	}
	

	/// <summary>
	/// Vehicles are placed one after another with increasing z. Example with the bike at z 0 on the
	/// first call: the start is z 70, the first car lands at 120–139, and each later car is 50–69
	/// further on.
	/// </summary>
	public void PlaceNCarsRandomlyOnTrack(int carCount)
	{
		try
		{
			// This is a guard only; no car is placed in this case.
			if(carCount > vehicles.Count)	{		//out of border cont control!
				Debug.LogError("requested bike count is more than list count!");
				return;
			}
			Vector3 initialPos;

			// start from the player's position
			initialPos = playerBike.transform.position;
			initialPos.z += dist;
		
			// for N trys!
			for (int c=0; c < carCount; c++) 
			{
				// Integer Range excludes 70, so each step is 50 to 69 units.
				initialPos.z += 	UnityEngine.Random.Range(50,  70);

				// The lane must be chosen before the vehicle, because its value is copied into
				// initialPos.x just after.
				ChooseRandonLane();									// get the result into a field -> LaneValue
				ChooseRandomVehicleFromTheList_Recursive();			// randomly pick up a vehicle, control from Vehicle.cs

				// pump up values;
				initialPos.x = laneValue;	
				initialPos.y = 0f;
				
				// place the object!
				randomVehicle.transform.position = initialPos;
				randomVehicle.GetComponent<Vehicle> ().TrigIntoLane ();
				// Police vehicles always turn on their LaneCrossSensor child.
				if (randomVehicle.tag == "Police") {
			
						GameObject laneCrossSensor = randomVehicle.transform.FindChild ("LaneCrossSensor").gameObject;
						if (laneCrossSensor) {
								laneCrossSensor.SetActive (true);
						}
				} else if (c % 3 == 0 || c % 5 == 0) {
						// Other vehicles may turn it on when c is a multiple of 3 or 5, c is above
						// 1, the tag is not Ramp, and a coin flip lands on 1. So c = 3, 5, 6, 9,
						// 10 … each have a 50% chance.
						if (c > 1 && randomVehicle.tag != "Ramp" && UnityEngine.Random.Range (0, 2) == 1) {

								try {
										GameObject laneCrossSensor = randomVehicle.transform.FindChild ("LaneCrossSensor").gameObject;
										if (laneCrossSensor) {
												laneCrossSensor.SetActive (true);
										}

								} catch (Exception o) {
				
										Debug.LogError (o.Message + Time.time.ToString () + " @ Placing cars Lane Sensor Missing");
								}
						}
				
				}
				// The sixth-from-last car gets a name prefix. With trafficDensity 30, that is
				// index 24. The prefix is added again if the same object is renamed on a later
				// pass.
				if (c == carCount - 6) {
		
						randomVehicle.name = "_LastVehicle$" + randomVehicle.name;
				}

			}
		// Set only after a pass completes without an exception, so later passes start 220 units
		// ahead of the bike.
		dist = 220;

		} catch (Exception e){
			
			Debug.Log(e.Message+ " @ error happen while placing N Cars on the track!");			
		}

	}

	/// <summary>
	/// Each object is placed relative to the bike's current position. Integer Range gives x from −5
	/// to 4.
	/// </summary>
	public void PlacePickupRandomlyOnTrack()
	{
		try{
			
			if(pickup)
			{			// distance block! 
				Vector3 pv = Vector3.zero;		
				
				// get the current player position!
				pv = playerBike.transform.position;
				
				// keep it far away from other object
				pv.x = UnityEngine.Random.Range(-5, 5);			// control on lanes
				// The coin group lands 200–399 units ahead at y 1.2. Its children's renderers are
				// turned back on, undoing CoinSensor's hiding.
				pv.z += UnityEngine.Random.Range(200, 400);		// take him far away a little!

				pv.y = 1.2f;

				//place on transform position
				pickup.transform.position = pv;
				pickup.SetActive(true);				// spawn it!

				// Renderers turn on! (Control and make sure) -
				for(int i =0; i < pickup.transform.childCount; i++)
					pickup.transform.GetChild(i).gameObject.renderer.enabled =true;
			}
			// The magnet lands 450–749 units ahead and keeps the bike's y.
			if(Magnet)
			{			// distance block! 
				Vector3 pv = Vector3.zero;		
				
				// get the current player position!
				pv = playerBike.transform.position;
				
				// keep it far away from other object
				pv.x = UnityEngine.Random.Range(-5, 5);			// control on lanes
				pv.z += UnityEngine.Random.Range(450, 750);		// take him far away a little!
				//place on transform position
				Magnet.transform.position = pv;
				
				// spawn it!
					Magnet.SetActive(true);
				
			}
			// One chance in three per call; otherwise the invincibility pickup stays where it was.
			if(InvinciblePickUp){		// Ground pickup to make invincible
					if(UnityEngine.Random.Range(0,3) == 1){
				Vector3 pv = Vector3.zero;		
				
				// get the current player position!
				pv = playerBike.transform.position;
				
				// keep it far away from other object
				pv.x = UnityEngine.Random.Range(-5, 5);			// control on lanes
				// It lands 300–899 units ahead, so it can end up in front of or behind the magnet.
				pv.z += UnityEngine.Random.Range(300, 900);		// take him far away a little!
				//place on transform position
				InvinciblePickUp.transform.position = pv;
						InvinciblePickUp.SetActive(true);
					}
			}
		} catch (Exception e){
			
			Debug.Log(e.Message+ " @ error happen while placing the pickup!");

		}

	}
	/// <summary>
	/// Places the gas-can group 800–949 units ahead at y 1.2, on an x from −5 to 4, and turns its
	/// children's renderers back on.
	/// </summary>
	public void PlacePickup1RandomlyOnTrack()
	{
		try{
			
			if(pickup1)
			{			// distance block! 
				Vector3 pv = Vector3.zero;		
				
				// get the current player position!
				pv = playerBike.transform.position;
				
				// keep it far away from other object
				pv.x = UnityEngine.Random.Range(-5, 5);			// control on lanes
				pv.z += UnityEngine.Random.Range(800, 950);		// take him far away a little!
				
				pv.y = 1.2f;
				
				//place on transform position
				pickup1.transform.position = pv;
				pickup1.SetActive(true);				// spawn it!
				
				// Renderers turn on! (Control and make sure) -
				for(int i =0; i < pickup1.transform.childCount; i++)
					pickup1.transform.GetChild(i).gameObject.renderer.enabled =true;
			}
			
			
			
		} catch (Exception e){
			
			Debug.Log(e.Message+ " @ error happen while placing the pickup!");
			
		}
		
	}
	
	
	
}
