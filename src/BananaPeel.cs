/*
 * Throws a peel forward from its resting point, spins it while in flight, and puts it back at that
 * point three seconds after the throw or as soon as it strikes an obstacle-layer vehicle. A hit
 * shows the Gotcha marker above the peel and makes the struck vehicle a lane crosser with doubled
 * lane-shifting speed. For a vehicle whose name starts with "_LastVehicle", a hit also strips that
 * prefix and asks the vehicle manager to place new traffic one second later. The marker is hidden
 * two seconds after each reset.
 */
using UnityEngine;
using System.Collections;

public class BananaPeel : MonoBehaviour 
{
	/*
	 * This script handles the working of a banana peel when it is thrown.
	 */
	public GameObject Gotcha; 		// This game object gets active when the banana peel is hit by the other vehicle.
	public VehicleManager vehicleManager; // to reposition other vehicles when banana peel is hit. 
    //Reset position
    Vector3 startPosition = Vector3.zero;

        Vector3 Rotation = Vector3.zero;
    bool throwbanana;
    bool threw;

    void Start()
    {
        // Captured once, so every reset returns the peel to where it sat when the scene started.
        startPosition = transform.position;
        Rotation = transform.rotation.eulerAngles;
    }
    void FixedUpdate()
    {
        if (!GameGUIFSM.GameEnd)
        {
            if (throwbanana)
            {
                if (threw)
                {
                    BananaRotates();
                }
            }
        }
    }
    void BananaRotation()
    {
        Rotation.y = Random.Range(-90f, 90f);
        Rotation.z = Random.Range(-180f, 180f);
        transform.rotation = Quaternion.Euler(Rotation);
    }
    void BananaRotates()
    {
        // Runs once per physics step while thrown, so at a 0.02 s fixed step the peel turns 4
        // degrees a step, about 200 degrees per second.
        Rotation.y -= 4 ;
        transform.rotation = Quaternion.Euler(Rotation);
    }

    public void ThrowBanana()
    {
        rigidbody.isKinematic = false;
        throwbanana = true;
        threw = true;
        rigidbody.velocity = Vector3.forward * 10000 * Time.deltaTime;
        // The timed reset is scheduled whatever happens; after an early hit, ResetBanana runs a
        // second time when this timer ends.
        StartCoroutine(CallReset());
    }
    IEnumerator CallReset()
    {
        yield return new WaitForSeconds(3.0f);
        threw = false;
        ResetBanana();
    }
    IEnumerator CallFlip(Collision col)
    {
        yield return new WaitForSeconds(0.4f);
    }
    void ResetBanana()
    {
        rigidbody.isKinematic = true;
        transform.position = startPosition;
        StartCoroutine(DisableEffects());
    }
    IEnumerator DisableEffects()
    {
        yield return new WaitForSeconds(2.0f);
         if (Gotcha)
             Gotcha.SetActive(false);

    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("ObstacleLayer"))
        {
            if (Gotcha)
            {
                Gotcha.SetActive(true);
                Vector3 temp = transform.position;
                temp.y += 0.5f;
                Gotcha.transform.position = temp;
            }
            Vector3 v = transform.position;
            v.y = 1.5f;
            transform.position = v;
            if (col.gameObject.name.StartsWith("_LastVehicle"))
            {
                StartCoroutine(CallPlaceVehicles());
                // Keeps the part after the first '$'; element 1 is read, so the name must contain
                // a '$'.
                string[] name = col.gameObject.name.Split('$');
                col.gameObject.name = name[1];
            }
            col.gameObject.GetComponent<Vehicle>().LaneCrosser = true;
            col.gameObject.GetComponent<Vehicle>().LaneShiftingSpeed *= 2.0f;
            StartCoroutine(CallFlip(col));

            throwbanana = false;
            ResetBanana();
        }
    }
    IEnumerator CallPlaceVehicles()
    {
        yield return new WaitForSeconds(1);
        vehicleManager.PlaceNCarsRandomlyOnTrack(vehicleManager.trafficDensity);
    }
}
