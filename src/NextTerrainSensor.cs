using UnityEngine;

public class NextTerrainSensor : MonoBehaviour 
{
    /*
     * This sensor is responsible for managing the terrain track that will be placed upon the vehicle reaches near
     * endpoint of the preceding terrain tack.
     */
    public EnvironmentManager envMngr;     // This is for handling the active and deactive of terrain.
    public EnvironmentTerrain terrain;    // This will determine which next tracks can be placed next to active tracks.
    public bool isPlaced;                 //This will install checker for not placing same track again.
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (envMngr)
                envMngr.SwapRandomTerrain(this);
        }
    }
}
