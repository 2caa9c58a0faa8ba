/*
 * Bends a set of materials by driving their _CurvatureX and _Curvature shader floats from a
 * looping, timed script of curve inputs. Once MyStart is called, eight coroutines run one after
 * another, each starting the next and the last restarting ShaderRotatorY, so the cycle never ends.
 * Each phase first sets toZero for 15 seconds so Update eases both curvatures toward zero, then
 * zeroes them and switches CurveInput and CurveInputY on a fixed timetable. Update adds those
 * inputs to cv and cvv each frame, clamps them, and writes their negations to every registered
 * material, so the coroutines only set rates and Update owns the values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShaderMover : MonoBehaviour
{

    /// <summary>
    /// Set to this instance in Start and null before that.
    /// </summary>
    public static ShaderMover shadMovInstance = null;

    public List<Material> allMat= new List<Material>();
    /// <summary>
    /// Accumulated curvature fed by CurveInput and written negated to _CurvatureX; cvv does the
    /// same from CurveInputY for _Curvature, and both stay within ±0.0006.
    /// </summary>
    float cv=0;
    float cvv=0;

    /// <summary>
    /// Per-frame increments added to cv and cvv while toZero is false; the coroutines only ever set
    /// them to zero or ±CurveValueToChange.
    /// </summary>
    float CurveInput=0;
    float CurveInputY=0;


    /// <summary>
    /// When true, Update eases cv and cvv toward zero instead of adding the inputs.
    /// </summary>
    bool toZero=false;
    /// <summary>
    /// At 60 frames per second, 0.000001 per frame reaches the 0.0006 clamp after 600 frames, so
    /// one 10-second step moves a curvature from zero to its limit.
    /// </summary>
    float CurveValueToChange = 0.000001f;

    void Start()
    {
        shadMovInstance = this;
        if (allMat.Count != 0)
        {
            cv = 0;
            cvv = 0;
        }
        // Materials start flat; any added after Start are first written by the next Update.
        foreach (Material mat in allMat)
        {
            mat.SetFloat("_CurvatureX", 0);
            mat.SetFloat("_Curvature", 0);
        }
    }

    /// <summary>
    /// Nothing moves until this is called, and each call starts another chain that writes the same
    /// shared inputs.
    /// </summary>
    public void MyStart()
    {
        StartCoroutine(ShaderRotatorY());
    }

    /// <summary>
    /// Drives only the Y input: 10 s flat, then + for 10 s, - for 20 s, + for 10 s, so at 60 fps
    /// cvv climbs to 0.0006, swings to -0.0006 and returns to about zero.
    /// </summary>
    IEnumerator ShaderRotatorY()
    {
        toZero = true;
        // Each frame of easing keeps 99% of the value, so at 60 fps 0.0006 shrinks to roughly
        // 0.00000007 over these 15 seconds before the hard reset below.
        yield return new WaitForSeconds(15);
        toZero = false;
        cv = 0;
        cvv = 0;
        Debug.Log("Rot 2");

        Debug.Log("Rot 1");
        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(10);
        // This coroutine ends after starting the X phase.
        StartCoroutine(ShaderRotatorX());

    }
    /// <summary>
    /// Same timetable as ShaderRotatorY but on CurveInput, so it moves _CurvatureX instead.
    /// </summary>
    IEnumerator ShaderRotatorX()
    {
        toZero = true;
        Debug.Break();
        yield return new WaitForSeconds(15);
        toZero = false;
        cv = 0;
        cvv = 0;
        Debug.Log("Rot 2");

      
        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        yield return new WaitForSeconds(10);
        StartCoroutine(ShaderRotator());
       
       
    }

    /// <summary>
    /// Moves both axes with the same sign, so both curvatures rise and fall together.
    /// </summary>
    IEnumerator ShaderRotator()
    {
        toZero = true;
        yield return new WaitForSeconds(15);
        toZero = false;
        cv = 0;
        cvv = 0;
        Debug.Log("Rot 3");


        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(10);
        StartCoroutine(ShaderRotator2());


    }


    /// <summary>
    /// Moves the axes with opposite signs, so one curvature rises while the other falls.
    /// </summary>
    IEnumerator ShaderRotator2()
    {
        toZero = true;
        yield return new WaitForSeconds(15);
        toZero = false;
        cv = 0;
        cvv = 0;
        Debug.Log("Rot 4");


        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(10);
        StartCoroutine(ShaderRotator6());


    }


    /// <summary>
    /// Ten 5-second steps mixing single-axis and two-axis moves; at 60 fps one step moves a
    /// curvature by 0.0003, half the limit.
    /// </summary>
    IEnumerator ShaderRotator6()
    {
        toZero = true;
        yield return new WaitForSeconds(15);
        toZero = false;
        cv = 0;
        cvv = 0;

        Debug.Log("Rot 5");

        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(5);
        CurveInput = -CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = 0;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = CurveValueToChange;
        CurveInputY = 0;
        yield return new WaitForSeconds(5);

        CurveInput = CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(5);
        CurveInput = -CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = -CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(5);
        StartCoroutine(ShaderRotator3());


    }

    /// <summary>
    /// Five 10-second steps; the two equal X steps push cv positive for 20 seconds while cvv holds
    /// still.
    /// </summary>
    IEnumerator ShaderRotator3()
    {
        toZero = true;
        yield return new WaitForSeconds(15);
        toZero = false;
        cv = 0;
        cvv = 0;

        Debug.Log("Rot 6");


        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(10);

        StartCoroutine(ShaderRotator4());


    }

    /// <summary>
    /// Same layout as ShaderRotator3 with the Y signs of the first and last moves swapped.
    /// </summary>
    IEnumerator ShaderRotator4()
    {
        toZero = true;
        yield return new WaitForSeconds(15);
        toZero = false;
        cv = 0;
        cvv = 0;

        Debug.Log("Rot 7");


        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInput = CurveValueToChange;
        CurveInputY = 0;
        yield return new WaitForSeconds(10);
        CurveInput = -CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(10);


        StartCoroutine(ShaderRotator5());


    }

    /// <summary>
    /// Repeats ShaderRotator6's steps exactly, then restarts ShaderRotatorY to loop the cycle.
    /// </summary>
    IEnumerator ShaderRotator5()
    {
        toZero = true;
        yield return new WaitForSeconds(15);
        toZero = false;
        cv = 0;
        cvv = 0;
        Debug.Log("Rot 8");
      
        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(5);
        CurveInput = -CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = 0;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = CurveValueToChange;
        CurveInputY = 0;
        yield return new WaitForSeconds(5);

        CurveInput = CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(5);
        CurveInput = -CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = -CurveValueToChange;
        CurveInputY = -CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = CurveValueToChange;
        CurveInputY = CurveValueToChange;
        yield return new WaitForSeconds(5);
        CurveInput = 0;
        CurveInputY = 0;
        yield return new WaitForSeconds(5);
        StartCoroutine(ShaderRotatorY());
    }



    public void AddMattoMover(Material mat)
    {

        allMat.Add(mat);
    }
    /// <summary>
    /// List.Remove drops only the first matching entry and does nothing if the material is absent,
    /// so a material added twice stays registered once.
    /// </summary>
    public void RemoveMatfromMover(Material mat)
    {
        allMat.Remove(mat);
    }

    void Update()
    {

        // Curvature freezes at its current value while timeScale is zero or either GameGUIFSM
        // check fails; with no materials nothing is computed.
        if (allMat.Count != 0&&Time.timeScale!=0 && !GameGUIFSM.Instance.bike.EmptyGas && !GameGUIFSM.GameEnd)
        {
           
            if (toZero)
            {
                // A Lerp factor of 0.01 removes 1% of the remaining value each frame, so the
                // easing depends on frame rate and never reaches exactly zero on its own.
                cv = Mathf.Lerp(cv, 0, 0.01f);

                cvv = Mathf.Lerp(cvv, 0, 0.01f);
            }
            else
            {
                // Past the clamp, further frames of the same input change nothing: 20 s of
                // +0.000001 still stops at 0.0006.
                cv += CurveInput;
                cvv += CurveInputY;

                cv = Mathf.Clamp(cv, -0.0006f, 0.0006f);                                        //maximum curve limiter
                cvv = Mathf.Clamp(cvv, -0.0006f, 0.0006f);                                        //maximum curve limiter
            }
            // Values are negated when written, so a positive input drives the shader property
            // negative.
            foreach (Material mat in allMat) {

                mat.SetFloat("_CurvatureX", -cv);
                mat.SetFloat("_Curvature", -cvv);
            }
             //set value of shader's curvature property every frame
        }
    }
}
