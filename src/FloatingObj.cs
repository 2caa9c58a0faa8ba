/*
 * Until the game ends, bobs the object while the bike is not crashed. When EmptyGas is clear and
 * speed is at least 3000, all three local axes follow one cosine, with YamountLow for height below
 * 4500 and Yamount above that. When EmptyGas is set, speed must reach 4500, only z moves, and it
 * updates every other frame.
 */
using UnityEngine;

public class FloatingObj : MonoBehaviour 
{
    public float floatspeed = 6.0f;
    public float Xamount= 0.3f;
    public float Yamount= 0.3f;
    public float Zamount = 0.3f;
    public float YamountLow = 0.3f;
    Transform myTransform;
    public BikeFSM fsm;

    void Start()
    {
        myTransform = transform;
    }
    Vector3 position = Vector3.zero;
    bool gasleftact = true;
    public void Update()
    {
        if (!GameGUIFSM.GameEnd)
        {
            if (!fsm.isCrashed)
            {
                if (fsm.EmptyGas)
                {
                    if (fsm.speed < 4500)
                        return;
                    if (gasleftact)
                    {
                        gasleftact = false;
                        // The position field is not re-read from the transform here, so x and y
                        // keep the values last written in the other branch, or zero; z uses a
                        // fixed 0.3 instead of Zamount.
                        position.z = Mathf.Cos(Time.time * floatspeed) * 0.3f;
                        myTransform.localPosition = position;
                    }
                    else
                        gasleftact = true;
			
                }
                else
                {
                    if (fsm.speed < 3000)
                        return;
                    position = myTransform.localPosition;
                    position.x = Mathf.Cos(Time.time * floatspeed) * Xamount;
                    if (fsm.speed < 4500)
                        position.y = Mathf.Cos(Time.time * floatspeed) * YamountLow;
                    else
                        position.y = Mathf.Cos(Time.time * floatspeed) * Yamount;
                    position.z = Mathf.Cos(Time.time * floatspeed) * Zamount;
                    myTransform.localPosition = position;
                }
            }
        }
    }
}
