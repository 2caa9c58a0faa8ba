using UnityEngine;

public class NextTrackSensor : MonoBehaviour 
{
    /*
     * This sensor is responsible for managing the next track that will be placed upon the vehicle reaches near
     * endpoint of the preceding track.
     */
    public TrackManager manager;    // This is for handling the active and deactive of track.
    public enum TrackState { None, On_Track_A, On_Track_B, On_Track_C, On_Track_D};    // This will determine which next tracks can be placed next to active tracks.
    public TrackState track;  
    public Transform endPoint;            // This is the end position near by which next track will be placed.
    void Start() 
    {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (manager)
            {
                switch (track)
                {
                    case TrackState.None:
                        break;
                    case TrackState.On_Track_A:
                        manager.PlaceNexTrack(endPoint.position, TrackManager.TrackName.Track_A); 
                        break;
                    case TrackState.On_Track_B:
                        manager.PlaceNexTrack(endPoint.position, TrackManager.TrackName.Track_B); 
                        break;
                    case TrackState.On_Track_C:
                        manager.PlaceNexTrack(endPoint.position, TrackManager.TrackName.Track_C); 
                        break;
                    case TrackState.On_Track_D:
                        manager.PlaceNexTrack(endPoint.position, TrackManager.TrackName.Track_D); 
                        break;
                    default:
                        break;
                }
            }
        }
        
    }
}
