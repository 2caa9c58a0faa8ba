/*
 * Moves the player vehicle on every physics tick. It moves speed toward a boosted, cruising or
 * stopping target depending on the Speeding, EmptyGas and BrokeTheLaw flags. While the state is
 * Running or a turn, it sets the rigidbody velocity from speed and device tilt; in Jump it pulls
 * the body down instead. MyStart must run first, because it caches the transform that FixedUpdate
 * uses and records the cruising speed. Obstacle hits cut speed, and bullet hits after BrokeTheLaw
 * blow the vehicle up. Empty gas or a broken law ends in GameRestart or a police coroutine that
 * finishes the game through GameGUIFSM.
 */
using UnityEngine;
using System.Collections;

public class BikeFSM : MonoBehaviour {
	public enum BikeState{
		None,
		Running,
		RightTurn,
		LeftTurn,
		Jump,
		PeelThrow,
		Death,
	}
	
	//variables are being initialized at editor
	public float invinsibleTime=3f;
	public float accelerationrotation=20;
	public bool godTests=false;
	/// <summary>
	/// Current forward speed. MyStart copies the editor value into startSpeed and then drops this
	/// to ScratchSpeed, so every run starts slow.
	/// </summary>
	public float speed=10;
	public float maxSpeed=7500;
	public float acceleration=10;
	public float trackHeight=2.98f;
	public float centerOnTrack=50;
	public float overTakeDistance=40;
	public float trackChangeSpeed=10;
	public float jumpHeight=10;
	public float gravityPullDown=10;
	public float jumpToRunningTransTime=1.3f;
	public float jumpAnimSpeed=0.5f;
	public AudioClip engineSound;
	public AudioClip SpeedengineSound;
	public AudioClip AccelerationSound;
	public AudioClip DecelerationSound;
	public AudioClip crashSound;
	public AudioClip invincibleSound;
	public GameObject explosion;
	public Animator loco;
	public GameObject smoke;
	public Vehicle Police_ref;
	public GameObject HiSpeedParticleEffect;
	public GameObject ShieldInvEffect;
	
	//private local variables
	private bool multiPickTests=true;
	private int m_TrackNum=2;
	private float m_EnergyTime=0;
	private Vector3 constantForwardVelocity=Vector3.zero;
	private Vector3 constantTrackChangeVelocity=Vector3.zero;
	private Vector3 totalVelocity=Vector3.zero;
	private bool isInvincibleActivated=false;
	/// <summary>
	/// Cruising speed. The normal branch of FixedUpdate climbs toward it and then pins speed to it.
	/// </summary>
	private float startSpeed=100;
	private int ScratchSpeed=20;
	public BikeState _State;
	private Vector3 curRot=Vector3.zero;
	private Vector3 curPos=Vector3.zero;
	private Vector3 vec=Vector3.zero;
	/// <summary>
	/// Euler angles shared between the tilt steering and the yaw-spin used while slowing to a stop.
	/// BoughtTheGas zeroes its y.
	/// </summary>
	private Vector3 rottotilt=Vector3.zero;
	/// <summary>
	/// While true, FixedUpdate returns at once, so no speed, audio or velocity updates happen.
	/// </summary>
	public bool isCrashed=false;
	
	private bool _jumping;
	private bool speeding;
	public GameObject[] CarstoRide;
	public GameObject[] F1CarFrontTyres;
	private Transform myTransform;
	public AudioClip GameEndPoliceSound;
	public AudioClip CrashHitSound;
	
	public AudioClip[] RadioSounds;
	public Transform Walls;
	private Vector3 Wallspos=Vector3.zero;
	
	private bool RadioStart;
	private int RadioCheckCount=0;
	private int RadioCount=0;

	public bool ShakeTime;

	float x=0.0f;
	
	/// <summary>
	/// Must run before the first FixedUpdate, because myTransform is null until it is set here.
	/// </summary>
	public void MyStart(){
		PlayRunningAnim ();
		myTransform = transform;
		TrackNum = 2;
		startSpeed=speed;
		speed=ScratchSpeed;
	}
	
	public void PlayRadioSounds(){
		// The integer overload of Random.Range excludes 10, so this picks index 0 to 9 and
		// RadioSounds needs at least ten clips.
		AudioSource.PlayClipAtPoint(RadioSounds [Random.Range (0, 10)], transform.position);
	}
	
	private void RadioChecker(){
		// Sets the gap between radio clips to between 300 and 699 physics ticks.
		RadioCheckCount = Random.Range (300, 700);
		
	}

	void FixedUpdate(){
		if (!GameGUIFSM.GameEnd) {
			if(isCrashed){
				return;
			}
			if (!RadioStart) {
				RadioChecker ();
				RadioStart=true;
			}
		
			// Counts ticks since the last clip and plays a new one at a random volume once the
			// count passes the chosen gap.
			RadioCount++;
			if (RadioCount > RadioCheckCount) {
				PlayRadioSounds ();
				RadioCount=0;
				RadioChecker ();
				audio.volume=Random.Range(0.3f,1f);
			}
		
			curRot = myTransform.rotation.eulerAngles;
			curPos = myTransform.position;
			float FOV = Camera.main.fieldOfView;
			// Boost: each tick closes 2% of the gap to maxSpeed. For example, speed 100 with
			// maxSpeed 7500 becomes 100 + 0.02 × 7400 = 248, and the camera widens toward 60
			// degrees.
			if (Speeding && !EmptyGas && !BrokeTheLaw) {
				speed = Mathf.Lerp (speed, maxSpeed, 0.02f);
				FOV = Mathf.Lerp (FOV, 60, 2.0f * Time.deltaTime);
				Camera.main.fieldOfView = FOV;
				if (State != BikeState.Jump) {
					if (audio.clip != SpeedengineSound || !audio.isPlaying) {
						audio.clip = SpeedengineSound;
						audio.Play ();
						audio.volume = 1.0f;
						if (!HiSpeedParticleEffect.activeSelf) {
							HiSpeedParticleEffect.SetActive (true);
							HiSpeedParticleEffect.particleSystem.playbackSpeed = 2.0f;
						}
					}
				}
			}else if(Speeding && EmptyGas || BrokeTheLaw){
				if(HiSpeedParticleEffect.activeSelf){
							HiSpeedParticleEffect.SetActive(false);
				}
				// Slows by 5 to 9 per tick. Below 101 it also spins the yaw one degree per tick,
				// and at 21 or less it stops the vehicle through GameRestart.
				if(speed>101){
							speed-=Random.Range(5,10);
							audio.Pause();
				}else if(speed>21){
							speed-=Random.Range(5,10);
							rottotilt.y+=1f;
							myTransform.rotation=Quaternion.Euler(rottotilt);
				}else{
							GameRestart ();
				}
			} else {
				if(HiSpeedParticleEffect.activeSelf){
					HiSpeedParticleEffect.SetActive(false);
				}
				if(speed<startSpeed && !EmptyGas && !BrokeTheLaw){
					// Aims 200 above startSpeed so speed actually crosses startSpeed instead of
					// only approaching it. With startSpeed 100 and speed 20, one tick gives 20 +
					// 0.01 × 280 = 22.8.
					speed = Mathf.Lerp (speed, startSpeed+200, 0.01f);
					if (audio.clip != engineSound || !audio.isPlaying) {
						audio.clip = engineSound;
						audio.Play ();
						audio.volume = 0.8f;
					}
				}else if(!EmptyGas && !BrokeTheLaw){
					// Once at or above cruising speed, speed is pinned to startSpeed and the field
					// of view eases back toward 50.
					speed=startSpeed;
					if (FOV > 50) {
						FOV -= 2.0f * Time.deltaTime;
						Camera.main.fieldOfView = FOV;
					}
					if (audio.clip != engineSound || !audio.isPlaying) {
						audio.clip = engineSound;
						audio.Play ();
						audio.volume = 0.8f;
					}
				}else{
					// Same stop-out sequence as the empty-gas branch above, reached here when not
					// speeding.
					audio.Pause();
					if(speed>101){
						speed-=Random.Range(5,10);
					}else if(speed>21){
						speed-=Random.Range(5,10);
						rottotilt.y+=1f;
						myTransform.rotation=Quaternion.Euler(rottotilt);
					}else{
						GameRestart ();
					}
				}
			}
		
			// Writes back the rotation and position captured at the top of the tick.
			myTransform.rotation = Quaternion.Euler (curRot);
			myTransform.position = curPos;
			switch (State) {
			case BikeState.None:
				break;
			case BikeState.Running:
			case BikeState.RightTurn:
			case BikeState.LeftTurn:
				constantForwardVelocity = Vector3.forward * speed;		
			
				// Beyond 6 units from the centre, tilt input is ignored and the vehicle is nudged
				// 0.1 units toward x = 0 per tick. For example, x = 6.5 becomes 6.4 and x = -6.5
				// becomes -6.4.
				if (Mathf.Abs (myTransform.position.x) > 6.0f) {
					constantTrackChangeVelocity = Vector3.zero;
					vec = myTransform.position;
					vec.x -= Mathf.Abs (myTransform.position.x) / (myTransform.position.x * 10);
					myTransform.position = vec;
				} else {
					constantTrackChangeVelocity = Vector3.right * (Input.acceleration.x * trackChangeSpeed);
				}
			
				rottotilt = myTransform.rotation.eulerAngles;
				// Yaw follows tilt. With accelerationrotation 20, a tilt of 0.5 gives 0.5 × 6 = 3
				// degrees.
				rottotilt.y = Input.acceleration.x * (accelerationrotation * 0.3f);
			
				myTransform.rotation = Quaternion.Euler (rottotilt);
				totalVelocity = constantForwardVelocity + constantTrackChangeVelocity;
				// The velocity is the speed scaled by the physics step, so speed 100 with a 0.02
				// step gives 2 units per second.
				totalVelocity *= (Time.deltaTime);
			
				rigidbody.velocity = totalVelocity;
			
				constantTrackChangeVelocity = Vector3.zero;
				break;
			case BikeState.Jump:
				// No velocity is set here, so the jump impulse and this extra downward force alone
				// shape the arc.
				rigidbody.AddForce (Vector3.down * gravityPullDown, ForceMode.Force);
				break;
			}
			// Keeps the walls level with the vehicle along z while their x and y stay at zero.
			Wallspos.z = myTransform.position.z;
			Walls.position = Wallspos;
		}
	}
	
	public void SetTheselectedCartoRide(){
		CarstoRide[GameGUIFSM.ActiveCarNum].SetActive(true);
		BoxCollider boxC=(BoxCollider)collider;
		// Fits the box collider to the chosen car. Cases 0 and 4 keep the current center, and
		// indices outside 0 to 4 leave the collider unchanged.
		switch(GameGUIFSM.ActiveCarNum){
		case 0:
			boxC.size=new Vector3(2.6f,2,7.2f);
			break;
		case 1:
			boxC.center=new Vector3(0.1f,1.1f,0);
			boxC.size=new Vector3(2.0f,2,4.1f);
			break;
		case 2:
			boxC.center=new Vector3(0.1f,1.1f,0);
			boxC.size=new Vector3(2.4f,2,4.5f);
			break;
		case 3:
			boxC.center=new Vector3(0.1f,1.1f,0);
			boxC.size=new Vector3(2.4f,2,4.5f);
			break;
		case 4:
			boxC.size=new Vector3(2.5f,2,5.6f);
			break;
		}
		ShaderMover.shadMovInstance.AddMattoMover(CarstoRide[GameGUIFSM.ActiveCarNum].renderer.material);
	}
	
	public void PlayRightMoveAnim(){
		// Changes state only when an Animator is assigned. FixedUpdate treats both turn states
		// exactly like Running.
		if(loco && State!=BikeState.RightTurn){
			State=BikeState.RightTurn;
		}
	}
	
	public void PlayLeftMoveAnim(){
		
		if(loco && State!=BikeState.LeftTurn){
			State=BikeState.LeftTurn;
		}
	}
	
	public void PlayJumpAnim(){
		if(loco && State!=BikeState.Jump){
			// Clears sideways velocity before the upward impulse. The coroutine returns to Running
			// after jumpToRunningTransTime seconds.
			Vector3 velocity=rigidbody.velocity;
			velocity.x=0;
			rigidbody.velocity=velocity;
			rigidbody.AddForce(Vector3.up*jumpHeight,ForceMode.Impulse);
			State=BikeState.Jump;
			StartCoroutine(ResetBikeAfterSeconds(jumpToRunningTransTime));
		}
	}
	
	public void PlayRunningAnim(){
		if(loco && State!=BikeState.Running){
			Vector3 vec=transform.position;
			// Snaps the vehicle to track height, so leaving a jump always lands it at trackHeight.
			vec.y=trackHeight;
			transform.position=vec;
			State=BikeState.Running;
		}
	}
	public void PlayDeathAnim(){
		if(loco && State!=BikeState.Death){
			State=BikeState.Death;
		}
	}
	
	IEnumerator ResetBikeAfterSeconds(float time){
		yield return new WaitForSeconds(time);
		Jumping=false;
		PlayRunningAnim();
		if(smoke){
			smoke.SetActive(true);
		}
	}
	
	IEnumerator ResetBikeAfterSeconds1(float time)
	{
		yield return new WaitForSeconds(time);
		// WaitForSeconds counts scaled time, so the delay runs at whatever timeScale is set when
		// it starts.
		Time.timeScale = 1.0f;
	}
	
	IEnumerator JumpEffects(){
		Vector3 curRot=myTransform.rotation.eulerAngles;
		
		// Pitches the nose up by 20 degrees for one second, then levels it.
		curRot.x=-20;
		
		myTransform.rotation=Quaternion.Euler(curRot);
		yield return new WaitForSeconds(1);
		curRot.x=0;
		myTransform.rotation=Quaternion.Euler(curRot);
	}
	
	//Method: BikeJumpbyRamp when bike hits a ramp
	public void BikeJumpbyRamp(){
		// Ignored while already jumping or in the None state, so repeated ramp hits cannot stack
		// impulses.
		if(State!=BikeState.Jump && State!=BikeState.None){		
			Jumping=true;
			PlayJumpAnim();
			if(smoke){
				smoke.SetActive(false);
			}
		}
	}
	
	void waitStopShake(){
		ShakeTime = false;
	}

	void OnCollisionEnter(Collision col){
		
		if(godTests){
			return; //immediately we want to return from this function so that the bike won't be destroyed
		}
		if(col.gameObject.layer==LayerMask.NameToLayer("ObstacleLayer") || col.gameObject.layer==LayerMask.NameToLayer("Crossed")){
			// Raises ShakeTime for 0.1 seconds. The check keeps only one pending reset at a time.
			if(ShakeTime==false){
				ShakeTime = true;
				Invoke("waitStopShake",0.1f);
				
			}
			// Assumes every object on these two layers carries a Vehicle component.
			if(col.gameObject.GetComponent<Vehicle>().Blocker){
				AudioSource.PlayClipAtPoint(CrashHitSound,myTransform.position);
				col.gameObject.GetComponent<Vehicle>().BlockerHitEffect();
			}else{
				if(crashSound && !BrokeTheLaw){
					AudioSource.PlayClipAtPoint(crashSound,myTransform.position);
				}
			}
			// Any obstacle hit drops speed to 100 unless the vehicle is already in the gas-out or
			// caught slowdown.
			if(!EmptyGas && !BrokeTheLaw){
				speed=100;
			}
		}else if(BrokeTheLaw && col.gameObject.layer==LayerMask.NameToLayer("Bullet")){
			col.gameObject.GetComponent<Bullet>().BulletReset();
			StopInvinciblity();
			if(GameGUIFSM.Instance.blastSound){
				AudioSource.PlayClipAtPoint(GameGUIFSM.Instance.blastSound,transform.position);
			} 
			if(GameGUIFSM.Instance.VehicleExploreEffect){
				CarstoRide[GameGUIFSM.ActiveCarNum].gameObject.renderer.material.mainTexture=GameGUIFSM.Instance.VehicleExploreTexture;
				ShaderMover.shadMovInstance.AddMattoMover(CarstoRide[GameGUIFSM.ActiveCarNum].gameObject.renderer.material);
				GameGUIFSM.Instance.VehicleExploreEffect.SetActive(true);
				GameGUIFSM.Instance.Vehicle_Go_ExploreEffect.SetActive(true);
				GameGUIFSM.Instance.VehicleExploreEffect.transform.position = transform.position;
				GameGUIFSM.Instance.Vehicle_Go_ExploreEffect.transform.parent = transform;
				GameGUIFSM.Instance.Vehicle_Go_ExploreEffect.transform.position = transform.position;
			}
			rigidbody.constraints = RigidbodyConstraints.None;
			rigidbody.drag = 0;
			rigidbody.AddForce(new Vector3(Random.Range(1, -1), 100, 30), ForceMode.Impulse);
			rigidbody.AddTorque(new Vector3(Random.Range(1, -1), 10, 0), ForceMode.Impulse);
		}
	}
	
	public void LetGo(){
		BoughtTheGas();
	}
	
	public void SkipGas(){
		StartCoroutine(SkipTheBuy());
	}
	
	//GameRestart 
	public void GameRestart(){
		GameGUIFSM.Instance.ToggleUIElementsActions (false);
		audio.Stop ();
		isCrashed = true;
		rigidbody.velocity=Vector3.zero;
		rigidbody.drag = 100;
		if(EmptyGas && !BrokeTheLaw){
			GameGUIFSM.Instance.ShowBuyGas();
		}
	}
	
	/// <summary>
	/// Reverses GameRestart and clears the yaw left by the slowdown spin.
	/// </summary>
	public void BoughtTheGas(){
		GameGUIFSM.Instance.ToggleUIElementsActions (true);
		audio.Play();
		isCrashed=false;
		rigidbody.drag=0;
		rottotilt = myTransform.rotation.eulerAngles;
		rottotilt.y=0;
		myTransform.rotation = Quaternion.Euler(rottotilt);

	}
	
	IEnumerator SkipTheBuy(){
		HiSpeedParticleEffect.SetActive(false);
		EndByGas = true;
		// Places the police 20 units behind the vehicle, brings them into the lane, and ends the
		// game about three seconds later. Setting GameEnd also stops both FixedUpdate loops.
		Police_ref.transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-20);
		yield return new WaitForSeconds(1);
		Police_ref.PoliceIntoLane();
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(1);
		AudioSource.PlayClipAtPoint(GameEndPoliceSound,transform.position);
		GameGUIFSM.GameEnd=true;
		yield return new WaitForSeconds(1);
		GameGUIFSM.Instance.OnGameEnd();
	}
	
	public bool EmptyGas=false;
	public bool BrokeTheLaw=false;
	public IEnumerator GameendsByExeedingLaw(){
		HiSpeedParticleEffect.SetActive(false);
		BrokeTheLaw=true;
		// Halving speed and setting BrokeTheLaw send FixedUpdate into the slowdown branch while
		// the police close in.
		speed=speed*0.5f;
		GameGUIFSM.Instance.ToggleUIElementsActions (false);
		audio.Stop ();
		Police_ref.transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-20);
		yield return new WaitForSeconds(1);
		Police_ref.PoliceIntoLane();
		yield return new WaitForSeconds(3);
		

		// About four seconds in, the vehicle is frozen, shot at, and the game ends after four more
		// seconds.
		rigidbody.velocity=Vector3.zero;
		rigidbody.drag = 100;
		isCrashed=true;
		GameGUIFSM.Instance.ShoottoFirePlayer();
		yield return new WaitForSeconds(2);
		AudioSource.PlayClipAtPoint(GameEndPoliceSound,transform.position);
		GameGUIFSM.GameEnd=true;
		yield return new WaitForSeconds(2);
		GameGUIFSM.Instance.OnGameEnd();
	}
	
	
	private bool CanGo=false;
	public bool EndByGas=false;
	//Methods regarding Invincibility
	//-------activate Invincibility-------//
	public void ActivateInvinciblity(){
		gameObject.layer=LayerMask.NameToLayer("InvincibleLayer");
		MakeCarGhost(true);
		if(invincibleSound){
			AudioSource.PlayClipAtPoint(invincibleSound,transform.position,1);
		}
		// Adds to any remaining energy time, so repeated pickups stack.
		m_EnergyTime+=invinsibleTime;
		IsInvincibleActivated=true;
	}
	
	//-------de activate Invincibility-------//
	IEnumerator DeactivateInvincibility(){
		// Restores the normal layer and hides the shield after a fixed invinsibleTime, whatever
		// EnergyTime holds.
		yield return new WaitForSeconds(invinsibleTime);
		MakeCarGhost(false);
		gameObject.layer=LayerMask.NameToLayer("BikeLayer");
		isInvincibleActivated=false;
	}
	
	public void StopInvinciblity(){
		MakeCarGhost(false);
		gameObject.layer=LayerMask.NameToLayer("BikeLayer");
		IsInvincibleActivated=false;
		// Unlike the timed path, this also clears the stored energy time.
		EnergyTime=0;
	}
	
	public void MakeCarGhost(bool flag){
		ShieldInvEffect.SetActive(flag);
	}
	
	//getter and setters
	public float EnergyTime{
		get{return m_EnergyTime;}
		set{m_EnergyTime=value;}
	}
	
	public bool IsInvincibleActivated{
		
		get{return isInvincibleActivated;}
		set{isInvincibleActivated=value;}
	}
	
	/// <summary>
	/// FixedUpdate dispatches on this value every tick.
	/// </summary>
	public BikeState State{
		get{return _State;}
		set{
			_State=value;
		}
	}
	
	public int TrackNum{
		get{return m_TrackNum;}
		set{
			m_TrackNum=value;
		}
	}
	
	public bool Jumping{
		get{return _jumping;}
		set{
			_jumping=value;	//set jump variable..
		}
	}

	public bool Speeding{
		get{return speeding;}
		set{
			speeding=value;
		}
	}
}
