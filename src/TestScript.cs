using UnityEngine;

public class TestScript : MonoBehaviour 
{
	private bool tmpbool = false;
	// Use this for initialization
	void Start () 
	{
		tmpbool = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
			Debug.Log(tmpbool);
	}
}
