/*
 * Scrolls this renderer's main texture horizontally by elapsed time times UVSCROOLINGSPEED until
 * GameGUIFSM.GameEnd.
 */
using UnityEngine;

public class UVSCROOLING : MonoBehaviour
{
    public float UVSCROOLINGSPEED=1;

    void Update()
    {
        if (!GameGUIFSM.GameEnd)
        {
            float offset = Time.time * UVSCROOLINGSPEED;
            renderer.material.mainTextureOffset = new Vector2(offset, 0);


        }

        
           
    }
}
