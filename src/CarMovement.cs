/*
 * Until the game ends, sways the object's local x between -1 and 1 on a cosine with a period of
 * about 15.7 seconds (2π / 0.4), leaving y and z as they are.
 */
using UnityEngine;

public class CarMovement : MonoBehaviour 
{
    Transform myTransform;
    void Start()
    {
        myTransform = transform;
    }
    Vector3 position = Vector3.zero;
    public void Update()
    {
        if (!GameGUIFSM.GameEnd)
        {
            position = myTransform.localPosition;
            position.x = Mathf.Cos(Time.time * 0.4f);
            myTransform.localPosition = position;
        }
    }
}
