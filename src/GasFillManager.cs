/*
 * Moves the gas pickup ahead by 2500 plus 500 times a step count, once at start and again after
 * each fill, which also adds gas. The step rises by one per fill up to 10, so each jump grows from
 * 3000 to 7500.
 */
using UnityEngine;

public class GasFillManager : MonoBehaviour {

    public GameObject GasFillObject;
    public GameGUIFSM fsm;
    private int MaxloopZtoChane = 10;
    public int MaxloopZtoDevide = 1;
	void Start () 
    {
        PlaceFillerInTrack();    
	}
    public void PlaceFillerInTrack()
    {
        Debug.Log("Added Distance" + MaxloopZtoDevide);
        GasFillObject.transform.position += new Vector3(0, 0, 2500 + (500 * MaxloopZtoDevide) );
    }
    public void FillTheVehicleByGas()
    {
        fsm.GasCountAdd();
        if (MaxloopZtoDevide < MaxloopZtoChane)
            MaxloopZtoDevide++;
        PlaceFillerInTrack();
    }
}
