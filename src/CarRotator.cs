/*
 * While CanRotate is set, turns the object about the world y axis by RotationSpeed degrees per
 * second, so at the default 0.1 a full turn takes 3600 seconds.
 */
using UnityEngine;

public class CarRotator : MonoBehaviour 
{
    Transform myTransform;
    public bool CanRotate;
    public float RotationSpeed = 0.1f;

    void Start()
    {
        myTransform = transform;
    }
    Vector3 rot = Vector3.zero;
    public void Update()
    {
        
	    if(CanRotate)
        {
            rot = myTransform.rotation.eulerAngles;
            rot.y += RotationSpeed * Time.deltaTime;
            myTransform.rotation = Quaternion.Euler(rot);
        }
    }
}
