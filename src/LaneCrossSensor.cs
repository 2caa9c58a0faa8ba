/*
 * When the bike, normal or invincible, enters the trigger, tells the parent vehicle to cross
 * lanes, then ignores further entries for three seconds.
 */
using UnityEngine;

public class LaneCrossSensor : MonoBehaviour 
{

    public BikeFSM player;
    private bool sensed;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("BikeLayer") 
            ||
            other.gameObject.layer == LayerMask.NameToLayer("InvincibleLayer"))
        {
            if (!sensed)
            {
                sensed = true;
                transform.parent.GetComponent<Vehicle>().LanCrossActive();
                Invoke("ResetSense", 3);
            }
            
        }
          
    }
    private void ResetSense()
    {
        sensed = false;
    }
}
