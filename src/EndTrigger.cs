/*
 * Recycles a vehicle that reaches this trigger unless it has been hit. It puts the vehicle back on
 * ObstacleLayer so the sensors see it again and calls EndTrigReset. If the name carries the
 * "_LastVehicle" marker, it strips the marker and asks the manager to place a new batch of
 * traffic.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour 
{
    public VehicleManager vehicleManager;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Crossed") ||
            other.gameObject.layer == LayerMask.NameToLayer("ObstacleLayer"))
        {
            if (other.GetComponent<Vehicle>().CheckHit())
                return;
            other.gameObject.layer = LayerMask.NameToLayer("ObstacleLayer");
            if (other.gameObject.name.StartsWith("_LastVehicle"))
            {
                if (vehicleManager)
                {
                    Debug.Log("Placing");
                    string[] name = other.gameObject.name.Split('$');
                    other.gameObject.name = name[1];
                    vehicleManager.PlaceNCarsRandomlyOnTrack(vehicleManager.trafficDensity);
                }
            }
            other.gameObject.GetComponent<Vehicle>().EndTrigReset();
        }
        
    }
}
