/*
 * Spins a tyre model in proportion to the player's speed and steers front tyres with device tilt.
 * A tyre stops when the car is crashed more than 6.4 units off-centre.
 */
using UnityEngine;

public class F1CarTyres : MonoBehaviour {

	public BikeFSM car;
	public bool FrontTyre;

	Transform myTransform;
	Vector3 CurRot=Vector3.zero;
	// Use this for initialization
	void Start () {
		myTransform=transform;
	}
	
	void FixedUpdate () {
		if(!GameGUIFSM.GameEnd){
			if(car.isCrashed){
				if(Mathf.Abs(car.transform.position.x)>6.4f){
					CurRot= myTransform.localRotation.eulerAngles;
					CurRot.y=0;
					myTransform.localRotation=Quaternion.Euler(CurRot);
					return;
				}
			}
			CurRot=myTransform.localRotation.eulerAngles;
			// At speed 100, the tyre rolls 0.3 degrees per tick.
			CurRot.x+=GameGUIFSM.Instance.bike.speed*0.003f;
			// Wraps at 90 degrees to keep the Euler x angle in range.
			if(CurRot.x>=90){
				CurRot.x=0;
			}
			if(FrontTyre){
				// A tilt of 0.5 steers the front tyre 20 degrees.
				CurRot.y=Input.acceleration.x*40;
			}
		
			myTransform.localRotation=Quaternion.Euler(CurRot);
		}
	}
}
