/*
 * Reacts when an obstacle-layer vehicle that has not been hit enters the trigger. It moves the
 * vehicle to the Crossed layer so it is handled once, may sound a horn, and shows one of four
 * popups, chosen by the gap between the vehicle's x and the sensor's x. Each popup is hidden again
 * one second later.
 */
using UnityEngine;
using System.Collections;

public class CloseSensor : MonoBehaviour 
{
    public GameObject Idiot;
    public GameObject Stupid;
    public GameObject Hey;
    public GameObject WatchIt;
    public BikeFSM fsm;
    public AudioClip HornSound;
    public int HornSpeed = 6500;

    private Vector3 curPos = Vector3.zero;
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("ObstacleLayer"))
        {
            // Hit vehicles are ignored and keep their layer.
            if (col.GetComponent<Vehicle>().CheckHit())
                return;
            // This check accepts only ObstacleLayer, so the layer change stops the same vehicle
            // from being handled again; EndTrigger puts it back.
            col.gameObject.layer = LayerMask.NameToLayer("Crossed");
            float x = col.transform.position.x;
            float y = transform.position.x;
            // The horn needs the bike faster than HornSpeed and a lateral gap under 5 units; a gap
            // of exactly 0 gets neither horn nor popup.
            if (fsm && fsm.speed > HornSpeed && Mathf.Abs(y - x) < 5 && Mathf.Abs(y - x) > 0)
            {
                Debug.Log("Horn");
                if (HornSound)
                    AudioSource.PlayClipAtPoint(HornSound, col.transform.position);
            }
            // Bands are tested from the narrowest outward and only the first match shows: a gap of
            // 0.7 gives Idiot, 1.5 Stupid, 2.2 Hey, 2.8 Watch it, and 3 or more nothing.
            if (Mathf.Abs(y - x) < 1 && Mathf.Abs(y - x) > 0)
            {
                Debug.Log("Idiot");
               if(Idiot)
               {
                   Idiot.SetActive(true);
                   curPos = col.transform.position;
                   // The popup takes the vehicle's x and z but keeps its own height.
                   curPos.y = Idiot.transform.position.y;
                   Idiot.transform.position = curPos;
                   StartCoroutine(IdiotCloser());
               }
            }
            else if(Mathf.Abs(y - x) < 2 && Mathf.Abs(y - x) > 0)
            {
               Debug.Log("Stupid");
               if(Stupid)
               {
                   Stupid.SetActive(true);
                   curPos = col.transform.position;
                   curPos.y = Stupid.transform.position.y;
                   Stupid.transform.position = curPos;
                   StartCoroutine(StupidCloser());
               }
            }
            else if (Mathf.Abs(y - x) < 2.5f && Mathf.Abs(y - x) > 0)
            {
                if (Hey)
                {
                    Hey.SetActive(true);
                    curPos = col.transform.position;
                    curPos.y = Hey.transform.position.y;
                    Hey.transform.position = curPos;
                    StartCoroutine(HeyCloser());
                }
                Debug.Log("Hey...");
            }
            else if (Mathf.Abs(y - x) < 3 && Mathf.Abs(y - x) > 0)
            {
                if (WatchIt)
                {
                    WatchIt.SetActive(true);
                    curPos = col.transform.position;
                    curPos.y = WatchIt.transform.position.y;
                    WatchIt.transform.position = curPos;
                    StartCoroutine(WatchItCloser());
                }
                Debug.Log("Watch it");
            }
        }
    }
   IEnumerator WatchItCloser()
   {
       yield return new WaitForSeconds(1);
       WatchIt.SetActive(false);
   }
   IEnumerator IdiotCloser()
   {
       yield return new WaitForSeconds(1);
       Idiot.SetActive(false);
   }
   IEnumerator StupidCloser()
   {
       yield return new WaitForSeconds(1);
       Stupid.SetActive(false);
   }
   IEnumerator HeyCloser()
   {
       yield return new WaitForSeconds(1);
       Hey.SetActive(false);
   }
}
