/*
 * Blinks the gas sign texture and its light every 0.2 s after a 15 s delay. Once the bike is
 * within 400 units of the station, it may block the road with two frozen vehicles 100 units before
 * it, setting the shared RoadBlocked flag and NonSafeZ. When the bike or an invincible bike
 * reaches the station, it adds gas, moves the station on, and clears the block, so the next
 * approach rolls again.
 */
using UnityEngine;

public class GasFillerSensor : MonoBehaviour 
{
    public GasFillManager gfm;
    //GasSign Blink
    public Texture[] textures;
    public Material Gas;
    public Light light;

    private bool textFlag;
    private bool BlockRoad;
    public AudioClip GasPointReachSound;

    public GameObject vehicleLeft;
    public GameObject vehicleRight;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("BikeLayer")
            ||
            other.gameObject.layer == LayerMask.NameToLayer("InvincibleLayer"))
        {
            AudioSource.PlayClipAtPoint(GasPointReachSound, transform.position);
            gfm.FillTheVehicleByGas();
            BlockRoadRemoval();
            System.GC.Collect();
        }
    }
    private void Start()
    {
        Gas.mainTexture = textures[0];
        textFlag = true;
        light.enabled = true;
        InvokeRepeating("BlinkEffect", 15f, 0.2f);
    }
    private void BlockRoadInitiator()
    {
        vehicleLeft.SetActive(true);
        vehicleRight.SetActive(true);

        vehicleLeft.rigidbody.isKinematic = false;
        vehicleLeft.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        vehicleRight.rigidbody.isKinematic = false;
        vehicleRight.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        
        Vector3 temp = vehicleLeft.transform.position;
        temp.z = transform.position.z - 100;
        vehicleLeft.transform.position = temp;

        temp.x =3.5f;
        temp.z += 3;
        vehicleRight.transform.position = temp;

        // The unsafe zone begins 10 units before the right-hand vehicle, which sits 3 units past
        // the left one.
        GameGUIFSM.NonSafeZ = (int)temp.z - 10;
        GameGUIFSM.RoadBlocked = true;
    }
    private void BlockRoadRemoval()
    {
        GameGUIFSM.RoadBlocked = false;
        BlockRoad = false;
    }
    private void BlinkEffect()
    {
        
        if (!BlockRoad)
        {
            if (GameGUIFSM.Instance.bike.transform.position.z > transform.position.z - 400)
            {
                // The integer Random.Range excludes its upper bound, so this is a coin flip
                // between 0 and 1; from the fourth fill on the step exceeds 4 and the road is
                // always blocked.
                int tempint = Random.Range(0, 2);
                if(gfm.MaxloopZtoDevide>4)
                    tempint = 1;
                if (tempint == 1)
                {
                    BlockRoad = true;
                    BlockRoadInitiator();
                }
                else
                    BlockRoad = true ;
            }
        }
        if (textFlag)
        {
            Gas.mainTexture = textures[1];
            textFlag = false;
            light.enabled = false;
        }
        else
        {
            Gas.mainTexture = textures[0];
            textFlag = true;
            light.enabled = true;
        }
    }
}
