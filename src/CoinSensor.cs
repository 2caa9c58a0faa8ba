/*
 * Handles a collectable, either a coin or a gas can, touched by the bike. On contact it plays a
 * sound, reports the coin to GameGUIFSM, shows an effect and starts flying toward the bike each
 * frame. Once it passes behind the bike, a coin hides its renderer and a gas can deactivates
 * itself. After 1.5 s the object goes back to the local position it had at contact, ready to be
 * reused by VehicleManager's pickup placement.
 */
using UnityEngine;

public class CoinSensor : MonoBehaviour {

	public GameObject CoinPickEffect;
	public AudioClip coinPickSound;
	public bool GasCan;
	private bool Move;
	private Vector3 pos;
	private Vector3 Offsetpos;
	private int count=15;
	/// <summary>
	/// Both the normal and the invincible bike layers collect it, so pickups still work while the
	/// bike is invincible.
	/// </summary>
	void OnTriggerEnter (Collider other) {

		if (other.gameObject.layer == LayerMask.NameToLayer("BikeLayer") || other.gameObject.layer == LayerMask.NameToLayer("InvincibleLayer")) {

			AudioSource.PlayClipAtPoint(coinPickSound,transform.position);
		    
			// Send Message to GUI Manager for the coin.
			GameGUIFSM.Instance.CoinCollectedMethod();

			// Brings the object back to its original slot 1.5 s after contact. The renderer stays
			// off until VehicleManager's placement turns it on again.
			Invoke ("VisibleItAgain", 1.5f);
			// Saves the local position before movement starts so VisibleItAgain can restore it.
			Offsetpos= transform.localPosition;
			Move=true;

			CoinPickEffect.SetActive (true);
		}

	}
	/// <summary>
	/// Starts the flight toward the bike without a trigger contact, with no sound, GUI report or
	/// effect.
	/// </summary>
	public void GasCanMove(){
		Move = true;
	}
	void Update(){
		if (Move) {
				if (GasCan) {
						// The target is re-read from the bike every frame, so the object homes
						// onto a moving bike.
						pos = GameGUIFSM.Instance.bike.transform.position;
				} else {
						pos = GameGUIFSM.Instance.bike.transform.position;

				}
			if(!GasCan){
			count --;
				// The step is a fixed 1 unit per frame and is not scaled by Time.deltaTime, so the
				// flight speed depends on frame rate.
				transform.position = Vector3.MoveTowards (transform.position, pos, 1f);
				}else{
				// Within 50 units ahead of the bike, a gas can aims at bike height minus 1,
				// clamped to 0.2–2. For example, a bike at y 1.5 gives a target y of 0.5, and a
				// bike at y 0.9 gives the clamp floor of 0.2.
				if (transform.position.z < pos.z + 50f) {
					pos.y--;
					pos.y=Mathf.Clamp(pos.y,0.2f,2f);
				}
				transform.position = Vector3.MoveTowards (transform.position, pos, 1.5f);
			}
			// Ends the flight once the object is behind the bike on z and resets the counter to
			// 15.
			if (transform.position.z < pos.z) {
			
				Move=false;
				count=15;
				if(GasCan){
				gameObject.SetActive(false);
				}else{
				
				// A coin is only hidden, not deactivated, so its collider and object remain in
				// place for reuse.
				renderer.enabled=false;
				CoinPickEffect.SetActive (false);
				}
			}

		}


	}
	/// <summary>
	/// Stops any remaining flight and returns the object to its saved local slot.
	/// </summary>
	void VisibleItAgain (){
		Move = false;
		transform.localPosition=Offsetpos;
	}
}
