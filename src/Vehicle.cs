/*
 * Drives one pooled traffic vehicle along the road and handles what happens when it is shot or
 * struck. While StartMove is set, FixedUpdate builds a forward velocity each physics step and adds
 * lane-change steering. The lane change starts when LanCrossActive sets LaneCrosser, and the
 * stopLaneShift coroutine ends it after a delay. A tozerRot phase then turns the heading back to
 * straight. A bullet hit in OnCollisionEnter swaps the body for flying chunk pieces, and
 * CallBlastVehicleOpt tidies them up 1.5 s later. ResetVehicle returns the object to its start
 * pose, makes it kinematic and deactivates it so it can be placed again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



[System.Serializable]
public class Vehicle : MonoBehaviour
{
	public bool startMove;
	
	public GameObject CrossLaneObject;
	
	public GameObject BlinkLeft;
	public GameObject BlinkRight;
	
	public VehicleManager vm;
	
	public int carSpeed = 10;
	public float LaneShiftingSpeed = 1.5f;
	public bool Bigger = false;
	public bool PoliceEnds = false;
	
	public GameObject BlueLight;
	public GameObject RedeLight;
	
	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	bool blinkTime = true;
	
	bool lanecrosser = false;
	bool blink = false;
	private enum side {None, Left, Right};
	bool movingSideCheck = false;
	/// <summary>
	/// Holds the steering direction. Left (1) steers toward negative x, 0 steers toward positive x,
	/// and 2 holds a straight heading for police.
	/// </summary>
	int movingSide;
	
	/// <summary>
	/// Captured in Start so ResetVehicle can put the vehicle back exactly where it was authored.
	/// </summary>
	Vector3 startPos = Vector3.zero;
	Quaternion startRot = Quaternion.identity;
	
	public Renderer rendrer;
	
	
	Vector3 CurPosition = Vector3.zero;
	/// <summary>
	/// Euler angles that are edited a little each step and then written back to the transform. Only
	/// the y angle (yaw) is changed.
	/// </summary>
	Vector3 CurRotation = Vector3.zero;
	
	Vector3 constantForwardVelocity = Vector3.zero;
	Vector3 constantTrackChangeVelocity = Vector3.zero;
	Vector3 totalVelocity = Vector3.zero;
	
	public bool StartMove
	{
		get{return startMove;}
		set{startMove = value;}
	}
	
	public bool LaneCrosser
	{
		get{return lanecrosser;}
		set{lanecrosser = value;}
	}
	
	Transform myTransform;
	/// <summary>
	/// Lateral share of the forward velocity. Police vehicles overwrite it in LanCrossActive.
	/// </summary>
	float MoveSideSpeed = 0.05f;
	public bool Collided = false;
	public bool Blocker = false;
	
	// Use this for initialization
	void Start ()
	{
		// Start runs once, so the start pose must be valid before the first ResetVehicle call,
		// which reads it.
		startPos = transform.position;
		startRot = transform.rotation;
		
		
		myTransform = transform;
	}
	
	// Update is called every fixed amount
	void FixedUpdate ()
	{
	
		// Skipped while the game-end flag on GameGUIFSM is set, or before TrigIntoLane has enabled
		// movement.
		if (StartMove && !GameGUIFSM.GameEnd)
		{
		
			if (GameGUIFSM.Instance.DonotShoot.activeSelf)
			{
				// Grows the warning popup by 0.0025 per step until it reaches 0.75. From zero
				// scale that takes 300 physics steps.
				if (GameGUIFSM.Instance.DonotShoot.transform.localScale.x < 0.75)
				{
					GameGUIFSM.Instance.DonotShoot.transform.localScale += Vector3.one * 0.0025f;
				}
			}
		
		
			if (GameGUIFSM.RoadBlocked)
			{
				// While the road is blocked, vehicles outside the window from NonSafeZ-10 to
				// NonSafeZ+30 are braked with heavy drag. The early return skips all steering for
				// them that step.
				if (transform.position.z < GameGUIFSM.NonSafeZ - 10 || transform.position.z > GameGUIFSM.NonSafeZ + 30)
				{
					rigidbody.drag = 50;
					return;
				}
			}
			else
			{
				rigidbody.drag = 0;
			}
			
			constantForwardVelocity = Vector3.forward * carSpeed;
	
			if (!LaneCrosser)
			{
				// Vehicles that are not crossing lanes and have drifted past |x| = 6 steer back
				// toward the centre and yaw toward it. Big vehicles yaw at a quarter of the normal
				// rate.
				if (Mathf.Abs(transform.position.x) > 6)
				{
					if (transform.position.x > 0)
					{
						constantForwardVelocity = new Vector3(-MoveSideSpeed, 0, 1) * carSpeed;
						if (Bigger)
						{
							CurRotation.y -= 0.05f;
						}
						else
						{
							CurRotation.y -= 0.2f;
						}
					}
					else
					{
						constantForwardVelocity = new Vector3(MoveSideSpeed, 0, 1) * carSpeed;
						if (Bigger)
						{
							CurRotation.y += 0.05f;
						}
						else
						{
							CurRotation.y += 0.2f;
						}
					}
				}
			}
			
			if (LaneCrosser && gameObject.tag != "Ramp")
			{
				// Police alternate their lights over a 6-step cycle. Blue turns on at counter 0
				// and red at counter 3, so each light stays lit for 3 physics steps.
				if (tag == "Police")
				{
					if (counter == 0 || counter == 3)
					{
						tozerRot = false;
						if (counter == 0)
						{
							BlueLight.SetActive(true);
							RedeLight.SetActive(false);
						}
						
						if (counter == 3)
						{
							RedeLight.SetActive(true);
							BlueLight.SetActive(false);
						}
					}
					
					
					counter ++;
					if (counter == 6)
					{
						counter = 0;
					}
					
					// Police chase the bike's x with a 0.3 dead zone. For example, with the bike
					// at x=2 and the police car at x=1, 2 > 1.3 gives movingSide 0, which steers
					// toward +x.
					if (GameGUIFSM.Instance.bike.transform.position.x > transform.position.x + 0.3f)
					{
						movingSide = 0;
					}
					else if (GameGUIFSM.Instance.bike.transform.position.x < transform.position.x - 0.3f)
					{
						movingSide = (int)side.Left;
					}
					else
					{
						movingSide = 2;
					}
				}
				else if (!movingSideCheck)
				{
					WhereToMove();
				}
				
				// Rereads the actual rotation first, so the yaw increments below add to the
				// current heading and not to a stale value.
				CurRotation = myTransform.rotation.eulerAngles;
				
				// Steering happens only inside the road band |x| < 6. Reaching the edge ends the
				// crossing at once and starts turning the heading back to straight.
				if (Mathf.Abs(transform.position.x) < 6)
				{
				
				
					switch (movingSide)
					{
	
					case (int)side.Left:
					
						// With carSpeed 10 this gives (-0.5, 0, 10) before it is scaled by the
						// time step further down.
						constantForwardVelocity = new Vector3(-MoveSideSpeed, 0, 1) * carSpeed;
						if (Bigger)
						{
							CurRotation.y -= 0.05f;
						}
						else if (tag == "Police")
						{
							CurRotation.y -= 0.1f;
						}
						else
						{
							CurRotation.y -= 0.2f;
						}
						break;
					
					case 0:
					
						constantForwardVelocity = new Vector3(MoveSideSpeed, 0, 1) * carSpeed;
						if (Bigger)
						{
							CurRotation.y += 0.05f;
						}
						else if (tag == "Police")
						{
							CurRotation.y += 0.1f;
						}
						else
						{
							CurRotation.y += 0.2f;
						}
						break;
						
					case 2:
					
						CurRotation.y = 0;
						break;
					}	
				}
				else if (LaneCrosser)
				{
					LaneCrosser = false;
					tozerRot = true;
					if (tag == "Police")
					{
						BlinkLeft.SetActive(false);
						BlinkRight.SetActive(false);
						BlueLight.SetActive(false);
						RedeLight.SetActive(false);
					}
					
				}
				
				if (!movingSideCheck)
				{
					// The coroutine is started only once per crossing. It later clears LaneCrosser
					// and begins the return to a straight heading.
					StartCoroutine(stopLaneShift());
					movingSideCheck = true;
				}
			
				myTransform.rotation = Quaternion.Euler(CurRotation);
			}
			
			if (tozerRot)
			{
				CurRotation = myTransform.rotation.eulerAngles;
				switch (movingSide)
				{
				
				case (int)side.Left:
					
					// eulerAngles.y is reported in the 0–360 range, so a left yaw appears as
					// roughly 300–360. It is raised by 1 or 2 degrees per step until it wraps near
					// 0 and falls out of that band, then snapped to 0.
					if (CurRotation.y < 375 && CurRotation.y > 300)
					{
						
						if (Bigger)
						{
							CurRotation.y ++;
						}
						else
						{
							CurRotation.y += 2;
						}
					}
					else
					{
						CurRotation.y = 0;
						tozerRot = false;
					}
					break;
				
				case 0:
					
					// A rightward yaw appears as a small positive angle. It is lowered until it is
					// at or below 10 degrees, then snapped to 0.
					if  (CurRotation.y > 10)
					{
						if (Bigger)
						{
							CurRotation.y --;
						}
						else
						{
							CurRotation.y -= 2;
						}
					}
					else
					{
						CurRotation.y = 0;
						tozerRot = false;
					}
					break;
				}
				
				myTransform.rotation = Quaternion.Euler(CurRotation);
				
			}
			
			// The lateral track-change part is cleared after use, so any value it holds lasts only
			// one step.
			totalVelocity = constantForwardVelocity + constantTrackChangeVelocity;
			// Inside FixedUpdate, Time.deltaTime gives the fixed step. For example, with a 0.02 s
			// step, (-0.5, 0, 10) becomes (-0.01, 0, 0.2).
			totalVelocity *= Time.deltaTime;
			rigidbody.velocity = totalVelocity;
			constantTrackChangeVelocity = Vector3.zero;
		}
		else if (PoliceEnds || Blocker)
		{
			if (counter == 0 || counter == 3)
			{
				if (counter == 0)
				{
					BlueLight.SetActive(true);
					RedeLight.SetActive(false);
				}
				
				if (counter == 3)
				{
					RedeLight.SetActive(true);
					BlueLight.SetActive(false);
				}
			}
			
			
			counter ++;
			if (counter == 6)
			{
				counter = 0;
			}
			
			if (Blocker)
			{
				return;
			}
			
			// The end police car chases only while it is more than 12 units behind the bike in z.
			// It veers by 0.7 toward the bike's side while the bike is inside |x| < 6.
			if (transform.position.z < GameGUIFSM.Instance.bike.transform.position.z - 12)
			{
				
				if (GameGUIFSM.Instance.bike.transform.position.x > transform.position.x + 0.2f)
				{
					if (GameGUIFSM.Instance.bike.transform.position.x < 6 && GameGUIFSM.Instance.bike.transform.position.x > -6)
					{
						rigidbody.velocity = new Vector3(0.7f, 0, 1) * carSpeed * Time.deltaTime;
					}
					else
					{
						rigidbody.velocity = new Vector3(0, 0, 1) * carSpeed * Time.deltaTime;
					}
				}
				else if (GameGUIFSM.Instance.bike.transform.position.x < transform.position.x - 0.2f)
				{
					if (GameGUIFSM.Instance.bike.transform.position.x < 6 && GameGUIFSM.Instance.bike.transform.position.x > -6)
					{
						rigidbody.velocity = new Vector3(-0.7f, 0, 1) * carSpeed * Time.deltaTime;
					}
					else
					{
						rigidbody.velocity = new Vector3(0, 0, 1) * carSpeed * Time.deltaTime;
					}
				}
				else
				{
					rigidbody.velocity = new Vector3(0, 0, 1) * carSpeed * Time.deltaTime;
				}
				
				// Lowers the speed by one every step of the chase, so the pursuit slows down step
				// by step. Once the car is within 12 units, it is stopped with drag 100.
				carSpeed--; 
			}
			else
			{
				rigidbody.velocity = Vector3.zero;
				rigidbody.drag = 100;
			}
		}
	}
	
	public void LanCrossActive()
	{
		// Starts a lane change. The direction is chosen on the next FixedUpdate.
		LaneCrosser = true;
		
		if (tag == "Police")
		{
			MoveSideSpeed = GameGUIFSM.Instance.MoveSideSpeedofPolice;
		}
		else if (GameGUIFSM.Instance.PlaySoundHorn)
		{
			AudioSource.PlayClipAtPoint(GameGUIFSM.Instance.Horn, transform.position);
			GameGUIFSM.Instance.PlaySoundHorn = false;
		}
		else
		{
			GameGUIFSM.Instance.PlaySoundHorn = true;
		}
	}
	
	/// <summary>
	/// Called every 0.1 s by InvokeRepeating to toggle the indicator. It cancels itself once the
	/// vehicle is neither crossing nor turning back to straight.
	/// </summary>
	void BlinkLeftSignalOpt()
	{
		BlinkLeft.SetActive(!BlinkLeft.activeSelf);
		
		if (!LaneCrosser && !tozerRot)
		{
			CancelInvoke("BlinkLeftSignalOpt");
			BlinkLeft.SetActive(false);
		}
	}
	
	void BlinkRightSignalOpt()
	{
		BlinkRight.SetActive(!BlinkRight.activeSelf);
		
		if (!LaneCrosser && !tozerRot)
		{
			CancelInvoke("BlinkRightSignalOpt");
			BlinkRight.SetActive(false);
		}
	}
	/// <summary>
	/// Enables physics and movement for a vehicle that ResetVehicle left inactive and kinematic.
	/// </summary>
	public void TrigIntoLane()
	{
		rigidbody.isKinematic = false;
		gameObject.SetActive(true);
		StartMove = true;
	}
	
	/// <summary>
	/// Sets PoliceEnds in place of StartMove, which sends FixedUpdate into the chase branch.
	/// </summary>
	public void PoliceIntoLane()
	{
		rigidbody.isKinematic = false;
		gameObject.SetActive(true);
		PoliceEnds = true;
	}
	
	IEnumerator stopLaneShift()
	{
		// Vehicles that start mid-road cross for 1 s and others for 2 s. Police add another 2 s.
		if (midVeh)
		{
			yield return new WaitForSeconds(1);
		}
		else
		{
			yield return new WaitForSeconds(2);
		}
		
		if (tag == "Police")
		{
			yield return new WaitForSeconds(2);
		}
		LaneCrosser = false;
		midVeh = false;
		
		
		CurRotation.y = 0;
		
		tozerRot = true;
		if (tag == "Police")
		{
			BlinkLeft.SetActive(false);
			BlinkRight.SetActive(false);
			
			BlueLight.SetActive(false);
			RedeLight.SetActive(false);
		}
		// Forces a straight heading 2 s later in case the tozerRot turning has not finished by
		// then.
		Invoke("stoprotZerOpt", 2);
	}
	
	void stoprotZerOpt()
	{
		tozerRot = false;		
		
		CurRotation.y = 0;
		myTransform.rotation = Quaternion.Euler(CurRotation);
	}
	
	void WhereToMove()
	{
		// Outside ±2, a vehicle crosses toward the far side. Between them, Random.Range(0, 2)
		// picks 0 or 1, so it goes right or left with equal chance, and the shorter mid-road
		// timing is used.
		if (myTransform.position.x > 2)
		{
			movingSide = (int)side.Left;
		}
		else if (myTransform.position.x < -2)
		{
			movingSide = 0;
		}
		else
		{
			movingSide = Random.Range(0, 2);
			midVeh = true;
		}
		
		if (movingSide == (int)side.Left)
		{
			InvokeRepeating("BlinkLeftSignalOpt", 0, 0.1f);
		}
		else
		{
			InvokeRepeating("BlinkRightSignalOpt", 0, 0.1f);
		}
		tozerRot = false;
		
	}
	
	
	/// <summary>
	/// Shooting police adds 100 gas. Shooting any other vehicle is reported to GameGUIFSM as a
	/// civilian hit.
	/// </summary>
	void BulletHitAction()
	{
		if (tag == "Police")
		{
			GameGUIFSM.Instance.GasCount += 100;
		}
		else
		{
			GameGUIFSM.Instance.CivilianShooted();
		}
	}
	
	public void BlastVehicle()
	{
		BulletHitAction();
		
		StartMove = false;
	
		// A name of the form "_LastVehicle$Civic" is renamed to "Civic", and a fresh batch of
		// traffic is placed 3 s later. The name must contain a '$'.
		if (gameObject.name.StartsWith("_LastVehicle"))
		{
			gameObject.name = gameObject.name.Split('$')[1];
			Invoke("CallPlaceVehicles", 3);
		}
		ResetVehicle();

	}
	
	/// <summary>
	/// Runs 1.5 s after a bullet hit. It returns the shared explosion objects to their parking
	/// positions and cleans up the chunk pieces.
	/// </summary>
	void CallBlastVehicleOpt()
	{
		rigidbody.AddForce(Vector3.zero);
		rigidbody.AddTorque(Vector3.zero);
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		
		rendrer.gameObject.SetActive(true);
		
		if (vee)
		{
			vee.transform.position = GameGUIFSM.Instance.OffsetveesPos;
			vee.SetActive(false);
		}
		
		if (vee_go)
		{
			vee_go.transform.parent = null;
			vee_go.transform.position = GameGUIFSM.Instance.OffsetveesPos;
			vee_go.SetActive(false);
		}
		
		ChunksObj.transform.parent = null;
		ChunksObj.transform.position = GameGUIFSM.Instance.OffsetPoliceChukPos;
		
		// Police chunks are reused. Each child is made kinematic and put back at the local
		// position recorded on the first hit, by matching index x. Other chunks are created per
		// hit and destroyed below.
		for (int x = 0; x < ChunksObj.transform.childCount; x++)
		{
			ShaderMover.shadMovInstance.RemoveMatfromMover(ChunksObj.transform.GetChild(x).renderer.material);
			
			if (tag == "Police")
			{
				ChunksObj.transform.GetChild(x).rigidbody.velocity = Vector3.zero;
				ChunksObj.transform.GetChild(x).rigidbody.isKinematic = true;
				ChunksObj.transform.GetChild(x).transform.localPosition = GameGUIFSM.Instance.OffsetPoliceChukPoschild[x];
			}
			
		}
		
		ChunksObj.SetActive(false);
		if (tag != "Police")
		{
			Destroy(ChunksObj);
		}
		
		
		ResetVehicle();

		// copMesSessionCount gates all hit messages. The cop message is limited further by
		// copMesCount, while the civilian warning shows on every hit.
		if (GameGUIFSM.Instance.DonotShoot && GameGUIFSM.copMesSessionCount > 0)
		{
			if (tag == "Police")
			{
				if (GameGUIFSM.Instance.copMesCount > 0)
				{
					GameGUIFSM.Instance.copMesCount --;
					
					GameGUIFSM.Instance.DonotShootText.text = "Shoot Cops \n to get \n Gas";
					GameGUIFSM.Instance.DonotShoot.transform.localScale = Vector3.zero;
					GameGUIFSM.Instance.DonotShoot.SetActive(true);
					Invoke("DonotMesHide", 1.25f);
				}
			}
			else
			{
				GameGUIFSM.Instance.DonotShootText.text = "Do Not \n Shoot \n Civilians";
				GameGUIFSM.Instance.DonotShoot.transform.localScale = Vector3.zero;
				GameGUIFSM.Instance.DonotShoot.SetActive(true);
				Invoke("DonotMesHide", 1.25f);
			}
		}
		
		
		// Plays the first-shot sound once per game. It waits 0.5 s and then checks the
		// FirstBulletLaunch flag on GameGUIFSM.
		Invoke("supectsoundCall", 0.5f);
	}
	
	void supectsoundCall()
	{
		if (!GameGUIFSM.Instance.FirstBulletLaunch)
		{
			GameGUIFSM.Instance.FirstBulletLaunch = true;
			AudioSource.PlayClipAtPoint(GameGUIFSM.Instance.FirstBulletLaunchSound, transform.position);
		}
	}
	
	void DonotMesHide()
	{
		if (GameGUIFSM.Instance.DonotShoot)
		{
			GameGUIFSM.Instance.DonotShoot.SetActive(false);
		}
	}
	
	void CallPlaceVehicles()
	{
		vm.PlaceNCarsRandomlyOnTrack(vm.trafficDensity);
	}
	/// <summary>
	/// Skipped while the vehicle is still mid-explosion, so the cleanup in CallBlastVehicleOpt can
	/// finish.
	/// </summary>
	public void EndTrigReset()
	{
		if (!notReady)
		{
			ResetVehicle();
		}
	}
	public void ResetVehicle()
	{
		// The end police car is never pooled back. Resetting it does nothing.
		if (PoliceEnds)
		{
		    return;
		}
		
		// Stops pending blinker and straighten-up calls so they cannot act on the vehicle after it
		// is reused.
		CancelInvoke("BlinkLeftSignalOpt");
		CancelInvoke("BlinkRightSignalOpt");
		CancelInvoke("stoprotZerOpt");
		
		movingSideCheck = false;
		lanecrosser = false;
		midVeh = false;
		tozerRot = false;
		
		if (!notReady)
		{
			if (!rigidbody.isKinematic)
			{
					rigidbody.velocity = Vector3.zero;
			}
		}
		
		myTransform.position = startPos;
		myTransform.rotation = startRot;
		
		if (CrossLaneObject)
		{
			CrossLaneObject.SetActive(false);
		}
		
		if (BlinkLeft)
		{
			BlinkLeft.SetActive(false);
		}
		
		if (BlinkRight)
		{
			BlinkRight.SetActive(false);
		}
		
		rigidbody.isKinematic = true;
		StartMove = false;
		
		// Clears the hit state and turns back on the collider that OnCollisionEnter disabled.
		if (notReady)
		{
			collider.enabled = true;
			notReady = false;
		}
		
		if (Blocker)
		{
			// Undoes BlockerHitEffect by restoring the saved mesh and the original mass of 1.
			if(backupOfPolice)
			{
				rigidbody.mass = 1;
				
				rendrer.gameObject.GetComponent<MeshFilter>().mesh = backupOfPolice;
			}
		}
		
		if (Blocker)
		{
			GameGUIFSM.Instance.CheckPoint.SetActive(true);
		}
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Returns true when the vehicle is busy, meaning it is moving or still exploding.
	/// </summary>
	public bool CheckReady()
	{
		if (notReady || StartMove)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool CheckHit()
	{
		return notReady;
	}
	
	
	/// <summary>
	/// Shared 0–5 step counter for the light-flash cycle.
	/// </summary>
	int counter = 0;
	float zis = 0;
	bool tozerRot = false;
	bool midVeh = false;
	/// <summary>
	/// True from a hit until ResetVehicle runs. While set, EndTrigReset is ignored and the collider
	/// stays off.
	/// </summary>
	bool notReady = false;
	
	GameObject vee;
	GameObject vee_go;
	GameObject ChunksObj;
	
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.layer == LayerMask.NameToLayer("Bullet"))
		{
			// Bullets are ignored completely while the bike's BrokeTheLaw flag is set. They are
			// not even reset.
			if (GameGUIFSM.Instance.bike.BrokeTheLaw)
			{
				return;
			}
			
			col.gameObject.GetComponent<Bullet>().BulletReset();
			
			if (GameGUIFSM.Instance.blastSound)
			{
				AudioSource.PlayClipAtPoint(GameGUIFSM.Instance.blastSound, transform.position, 0.6f);
			}
			
			notReady = true;
			StartMove = false;
			// Turning off the collider keeps further bullets from hitting the vehicle while it is
			// exploding.
			collider.enabled = false;
			if (gameObject.name.StartsWith("_LastVehicle"))
			{
	
				string[] nameInsep = gameObject.name.Split('$');
				gameObject.name = nameInsep[1];
				Invoke("CallPlaceVehicles", 3);
				Debug.Log("Placing");
			}
			
			BulletHitAction();
			
			if (GameGUIFSM.Instance.VehicleExploreEffect)
			{
				GameGUIFSM.Instance.VehicleExploreEffect.SetActive(true);
				GameGUIFSM.Instance.Vehicle_Go_ExploreEffect.SetActive(true);
				 // Takes the two explosion effect objects from GameGUIFSM. CallBlastVehicleOpt
				 // later parks them and deactivates them.
				 vee = GameGUIFSM.Instance.GetVee();
				vee_go = GameGUIFSM.Instance.GetVeeGo();
				if (tag == "Police")
				{
					
					rendrer.gameObject.SetActive(false);
					Vector3 PolicePosVee = transform.position;
					PolicePosVee.y = 0.2f;
					// The effect is placed 10 units ahead of the vehicle in z, at ground height
					// 0.2. The chunks spawn at a height of 3.
					PolicePosVee.z += 10;
					vee.transform.position = PolicePosVee;
					PolicePosVee.y = 3;
					 ChunksObj = GameGUIFSM.Instance.GetPoliceChunk();
					ChunksObj.transform.position = PolicePosVee;
					ChunksObj.transform.parent = transform;
					GameGUIFSM.Instance.VehicleExploreEffect.SetActive(false);
					GameGUIFSM.Instance.Vehicle_Go_ExploreEffect.SetActive(false);
					rigidbody.constraints = RigidbodyConstraints.None;
					for (int x = 0; x < ChunksObj.transform.childCount; x++)
					{
						
						// The chunk children's local positions are stored only on the first police
						// hit. CallBlastVehicleOpt uses them to rebuild the reused chunk set.
						if (GameGUIFSM.Instance.NotstoredChildpos)
						{
							Debug.Log(ChunksObj.transform.GetChild(x).transform.localPosition);
							GameGUIFSM.Instance.OffsetPoliceChukPoschild.Add(ChunksObj.transform.GetChild(x).transform.localPosition);
						}
						
						// The child named "Main" carries the follow-up effect, and callGasCan
						// drops the gas can at its position.
						if (ChunksObj.transform.GetChild(x).gameObject.name == "Main")
						{
							
							vee_go.transform.position = ChunksObj.transform.GetChild(x).transform.position;
							vee_go.transform.parent = ChunksObj.transform.GetChild(x).transform;
						}
						
						ChunksObj.transform.GetChild(x).renderer.material.mainTexture = GameGUIFSM.Instance.PoliceVehicleExploreTexture;
						
						ShaderMover.shadMovInstance.AddMattoMover(ChunksObj.transform.GetChild(x).renderer.material);
						ChunksObj.transform.GetChild(x).gameObject.rigidbody.isKinematic = false;
						// Each piece is thrown upward with an impulse of 10 and forward in
						// proportion to the bike's speed, scaled by 0.02.
						ChunksObj.transform.GetChild(x).gameObject.rigidbody.AddForce(new Vector3(Random.Range(3, -3), 10, GameGUIFSM.Instance.bike.speed * 0.02f), ForceMode.Impulse);
						ChunksObj.transform.GetChild(x).gameObject.rigidbody.AddTorque(new Vector3(Random.Range(5, -5), 10, 0), ForceMode.Impulse);
					}
					GameGUIFSM.Instance.NotstoredChildpos = false;
					
					// The gas can appears 1 s after a police car explodes.
					Invoke("callGasCan", 1);
				}
				else
				{
				
					rendrer.gameObject.SetActive(false);
					Vector3 PolicePosVee = transform.position;
					PolicePosVee.y = 0.2f;
					PolicePosVee.z += 10;
					vee.transform.position = PolicePosVee;
					PolicePosVee.y = 3;
					Texture chunkTex = null;
				
					// Picks the chunk prefab by vehicle tag. For trucks and the blue Civic, it
					// also picks a texture by exact object name. Other names keep the prefab's own
					// texture.
					if (tag == "Truck")
					{
						ChunksObj = (GameObject)Instantiate(GameGUIFSM.Instance.VehicleExploreChunksAll[0]);
						Debug.Log(ChunksObj.transform.GetChild(0).gameObject.name);
						
						switch (name)
						{
						
						case "TruckBlack":
							chunkTex = GameGUIFSM.Instance.VehicleExploreTexturesAll[1];
							break;
						case "TruckBlue":
							chunkTex = GameGUIFSM.Instance.VehicleExploreTexturesAll[2];
							break;
						case "TruckBlueWhite":
							chunkTex = GameGUIFSM.Instance.VehicleExploreTexturesAll[3];
							break;
						case "TruckBlackMeroon":
							chunkTex = GameGUIFSM.Instance.VehicleExploreTexturesAll[4];
							break;
						case "TruckRed":
							chunkTex = GameGUIFSM.Instance.VehicleExploreTexturesAll[5];
							break;
						case "TruckRedWhite":
							chunkTex = GameGUIFSM.Instance.VehicleExploreTexturesAll[6];
							break;
						case "TruckYellow":
							chunkTex = GameGUIFSM.Instance.VehicleExploreTexturesAll[7];
							break;
						}
					}
					else if (tag == "MiniTruck")
					{
						ChunksObj = (GameObject)Instantiate(GameGUIFSM.Instance.VehicleExploreChunksAll[1]);
					}
					else if (tag == "Civic")
					{
						ChunksObj = (GameObject)Instantiate(GameGUIFSM.Instance.VehicleExploreChunksAll[2]);
						if (name == "CivicBlue")
						{
							chunkTex = GameGUIFSM.Instance.VehicleExploreTexturesAll[0];
						}
					}
					
					ChunksObj.transform.position = PolicePosVee;
					ChunksObj.transform.parent = transform;
					GameGUIFSM.Instance.VehicleExploreEffect.SetActive(false);
					GameGUIFSM.Instance.Vehicle_Go_ExploreEffect.SetActive(false);
					rigidbody.constraints = RigidbodyConstraints.None;
					for (int x = 0; x < ChunksObj.transform.childCount; x++)
					{
		
						if (ChunksObj.transform.GetChild(x).gameObject.name == "Main")
						{
							
							vee_go.transform.position = ChunksObj.transform.GetChild(x).transform.position;
							vee_go.transform.parent = ChunksObj.transform.GetChild(x).transform;
						}
						
						ShaderMover.shadMovInstance.AddMattoMover(ChunksObj.transform.GetChild(x).renderer.material);
						// Only sets a new texture when one was chosen above.
						if (chunkTex)
						{
							ChunksObj.transform.GetChild(x).renderer.material.mainTexture = chunkTex;
						}
						ChunksObj.transform.GetChild(x).gameObject.rigidbody.isKinematic = false;
						ChunksObj.transform.GetChild(x).gameObject.rigidbody.AddForce(new Vector3(Random.Range(3, -3), 7, GameGUIFSM.Instance.bike.speed * 0.015f), ForceMode.Impulse);
						ChunksObj.transform.GetChild(x).gameObject.rigidbody.AddTorque(new Vector3(Random.Range(2, -2), 2, 0), ForceMode.Impulse);
					}
				}
			}

			
			Invoke("CallBlastVehicleOpt", 1.5f);
		}
		
		
	}
	
	void callGasCan()
	{
		GameGUIFSM.Instance.GiveGasCan(vee_go.transform.position);
	}
	
	/// <summary>
	/// Holds the mesh in use before BlockerHitEffect swaps in the hit mesh, so ResetVehicle can
	/// restore it.
	/// </summary>
	Mesh backupOfPolice;
	
	/// <summary>
	/// Plays a blocker knock-aside. It swaps in the dented mesh, pushes the car with an impulse,
	/// raises its mass after 0.1 s and pools it again after 2 s.
	/// </summary>
	public void BlockerHitEffect()
	{
		GameGUIFSM.Instance.CheckPoint.SetActive(false);
		notReady = true;
		backupOfPolice = rendrer.gameObject.GetComponent<MeshFilter>().mesh;
		rendrer.gameObject.GetComponent<MeshFilter>().mesh = GameGUIFSM.Instance.PoliceHitMesh;
		rigidbody.constraints = RigidbodyConstraints.None;
		// Uses a smaller push than a bullet explosion: 0.15 upward and forward at 0.01 of the
		// bike's speed.
		rigidbody.AddForce(new Vector3(Random.Range(3, -3), 0.15f, GameGUIFSM.Instance.bike.speed * 0.01f), ForceMode.Impulse);
		rigidbody.AddTorque(new Vector3(Random.Range(2, -2), 2, 0), ForceMode.Impulse);
		Invoke("MassInc", 0.1f);
		Invoke("ResetVehicle", 2);
	}
	
	void MassInc()
	{
		rigidbody.mass = 2;
	}
}
