/*
 * Handles a rotating pickup box. When the bike touches it, it either makes the bike invincible or
 * turns on a timed magnet. The magnet works by enlarging the box colliders of every child of
 * VehicleManager's pickup and pickup1 groups, so coins are caught from much further away. Eight
 * seconds later LooseMagnetPickEffect shrinks the colliders back and hides the on-player magnet
 * model.
 */
using UnityEngine;

public class MagnetSensor : MonoBehaviour {

	public AudioClip MagnetPickSound;
	public VehicleManager vm;
	public GameObject OnPlayerMagnet;
	public bool PickUpBox;
	/// <summary>
	/// Magnet box: 40 wide, 5 tall and 20 deep, centred 20 units back, so each coin reaches about
	/// 30 units behind itself.
	/// </summary>
	private Vector3 MagnetSize = new Vector3(40f,5f,20f);
	private Vector3 MagnetCenter = new Vector3(0f,0f,-20f);
	/// <summary>
	/// Normal box: 2 by 5 by 5, centred 3 units back.
	/// </summary>
	private Vector3 LooseMagnetSize = new Vector3(2f,5f,5f);
	private Vector3 LooseMagnetCenter = new Vector3(0f,0f,-3f);
	// Update is called once per frame
	void Update () {
		// Spins at 200 degrees per second about the vertical axis.
		transform.Rotate(0f,200f*Time.deltaTime,0f);
	}
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.layer == LayerMask.NameToLayer("BikeLayer") || other.gameObject.layer == LayerMask.NameToLayer("InvincibleLayer")) {

			AudioSource.PlayClipAtPoint(MagnetPickSound,transform.position);
			// Deactivates the pickup first, so it cannot trigger a second time while its effect
			// runs.
			gameObject.SetActive(false);
			if(PickUpBox){
					// With PickUpBox set, it grants invincibility and no magnet effect or timer is
					// started.
					GameGUIFSM.Instance.bike.ActivateInvinciblity();
						    
			}else{
					OnPlayerMagnet.SetActive(true);
					MagnetPickEffect();
					// The timer is not reset by a second pickup; each pickup schedules its own
					// restore 8 s later.
					Invoke("LooseMagnetPickEffect",8f);
			}
		}

	}
	/// <summary>
	/// Each child of pickup and pickup1 must carry a BoxCollider, because the cast would fail on
	/// any other collider type.
	/// </summary>
	void MagnetPickEffect(){
		BoxCollider bCol;
		for(int i = 0;i<vm.pickup.transform.childCount;i++){
		bCol = (BoxCollider)vm.pickup.transform.GetChild(i).gameObject.collider;
			bCol.size = MagnetSize;
			bCol.center = MagnetCenter;
		}
		for(int i = 0;i<vm.pickup1.transform.childCount;i++){
			bCol = (BoxCollider)vm.pickup1.transform.GetChild(i).gameObject.collider;
			bCol.size = MagnetSize;
			bCol.center = MagnetCenter;
		}
	}
	/// <summary>
	/// Public, so other code can end the magnet early; it restores the same children that
	/// MagnetPickEffect enlarged.
	/// </summary>
	public void LooseMagnetPickEffect () {
		OnPlayerMagnet.SetActive(false);
		BoxCollider bCol;
						for (int i =0; i < vm.pickup.transform.childCount; i++) {
								bCol = (BoxCollider)vm.pickup.transform.GetChild (i).gameObject.collider;
								bCol.size = LooseMagnetSize;
								bCol.center = LooseMagnetCenter;
						}
						for (int i =0; i < vm.pickup1.transform.childCount; i++) {
			bCol = (BoxCollider)vm.pickup1.transform.GetChild(i).gameObject.collider;
				bCol.size = LooseMagnetSize;
				bCol.center = LooseMagnetCenter;
			}
	}
}
