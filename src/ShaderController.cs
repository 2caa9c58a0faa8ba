/*
 * Scrolls the "_QOffset" vector of every material in allMat along a looping timed pattern. Each
 * frame, Update adds the rates CurveInput and CurveInputY to the totals cv and cvv and writes
 * those totals to the materials. A chain of coroutines rewrites the rates in timed steps. The
 * chain runs ShaderRotatorY, X, plain, 2, 6, 3, 4 and 5, then loops back. Each routine lasts 50
 * seconds, so a full cycle takes 400 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShaderController : MonoBehaviour
{
		/// <summary>
		/// If this list is empty, neither the coroutine chain nor the per-frame update runs.
		/// </summary>
		public List<Material> allMat = new List<Material> ();
		/// <summary>
		/// Running x and y offsets, never reset, so each step continues from where the last one
		/// stopped.
		/// </summary>
		private float cv;
		private float cvv;
		/// <summary>
		/// Amount added to the x offset each frame; zero holds it still.
		/// </summary>
		private float CurveInput;
		private float CurveInputY;
		/// <summary>
		/// Base step; the patterns use plus or minus this value, or twice it in ShaderRotator6 and
		/// ShaderRotator5.
		/// </summary>
		public float CurveValueToChange = 0.1f;

		void Start ()
		{
				if (allMat.Count != 0) {
						cv = 0;
						cvv = 0;
						// Starts the chain once; each routine starts the next as its last act.
						StartCoroutine (ShaderRotatorY ());
				}
		}

		/// <summary>
		/// Each routine opens with a 10-second pause at zero rate. Four 10-second moves follow, and
		/// their signs cancel, so with equal frame counts per step the offset returns to its start.
		/// Here only y moves: +, -, -, +.
		/// </summary>
		IEnumerator ShaderRotatorY ()
		{
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (10);		
				CurveInputY = CurveValueToChange; 
				yield return new WaitForSeconds (10);	
				CurveInputY = -CurveValueToChange;
				yield return new WaitForSeconds (10);
				CurveInputY = -CurveValueToChange;
				yield return new WaitForSeconds (10);
				CurveInputY = CurveValueToChange;
				yield return new WaitForSeconds (10);
				
				StartCoroutine (ShaderRotatorX ());
		}	
		
		IEnumerator ShaderRotatorX ()
		{
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (10);		
				CurveInput = CurveValueToChange; 
				yield return new WaitForSeconds (10);	
				CurveInput = -CurveValueToChange;
				yield return new WaitForSeconds (10);
				CurveInput = -CurveValueToChange;
				yield return new WaitForSeconds (10);
				CurveInput = CurveValueToChange;
				yield return new WaitForSeconds (10);
				
				StartCoroutine (ShaderRotator ());
		}
	
		/// <summary>
		/// x and y move with the same sign, back and forth along a diagonal.
		/// </summary>
		IEnumerator ShaderRotator ()
		{
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (10);		
				CurveInput = CurveValueToChange; 
				CurveInputY = CurveValueToChange; 
				yield return new WaitForSeconds (10);
				CurveInput = -CurveValueToChange;
				CurveInputY = -CurveValueToChange;
				yield return new WaitForSeconds (10);
				CurveInput = -CurveValueToChange;
				CurveInputY = -CurveValueToChange;
				yield return new WaitForSeconds (10);
				CurveInput = CurveValueToChange;
				CurveInputY = CurveValueToChange;
				yield return new WaitForSeconds (10);
				
				StartCoroutine (ShaderRotator2 ());
 
		}
		
		/// <summary>
		/// x and y move with opposite signs, along the other diagonal.
		/// </summary>
		IEnumerator ShaderRotator2 ()
		{
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (10);		
				CurveInput = CurveValueToChange; 
				CurveInputY = -CurveValueToChange; 
				yield return new WaitForSeconds (10);
				CurveInput = -CurveValueToChange;
				CurveInputY = CurveValueToChange;
				yield return new WaitForSeconds (10);
				CurveInput = -CurveValueToChange;
				CurveInputY = CurveValueToChange;
				yield return new WaitForSeconds (10);
				CurveInput = CurveValueToChange;
				CurveInputY = -CurveValueToChange;
				
				yield return new WaitForSeconds (10);
				
				StartCoroutine (ShaderRotator6 ());

		}
         
		/// <summary>
		/// Uses 5-second steps and a doubled y rate. It visits the four diagonal directions once,
		/// then again in reverse order, then pauses at zero.
		/// </summary>
		IEnumerator ShaderRotator6 ()
		{
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (5);		
				
		
	
				CurveInput = -CurveValueToChange; 
				CurveInputY = CurveValueToChange * 2; 
				yield return new WaitForSeconds (5);
				CurveInput = -CurveValueToChange;
				CurveInputY = -CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = CurveValueToChange;
				CurveInputY = -CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = CurveValueToChange;
				CurveInputY = CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
		
		
		
				CurveInput = CurveValueToChange; 
				CurveInputY = CurveValueToChange * 2; 
				yield return new WaitForSeconds (5);
				CurveInput = CurveValueToChange;
				CurveInputY = -CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = -CurveValueToChange;
				CurveInputY = -CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = -CurveValueToChange;
				CurveInputY = CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (5);	

				StartCoroutine (ShaderRotator3 ());
		}
	
		/// <summary>
		/// Two steps move only x, with the y rate at zero.
		/// </summary>
		IEnumerator ShaderRotator3 ()
		{
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (10);		
				CurveInput = -CurveValueToChange; 
				CurveInputY = CurveValueToChange; 
				yield return new WaitForSeconds (10);
				CurveInput = CurveValueToChange;
				CurveInputY = 0;
				yield return new WaitForSeconds (10);
				CurveInput = CurveValueToChange;
				CurveInputY = 0;
				yield return new WaitForSeconds (10);
				CurveInput = -CurveValueToChange;
				CurveInputY = -CurveValueToChange;
				yield return new WaitForSeconds (10);
				
				
				StartCoroutine (ShaderRotator4 ());
		}
	
		IEnumerator ShaderRotator4 ()
		{
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (10);		
				CurveInput = -CurveValueToChange; 
				CurveInputY = -CurveValueToChange; 
				yield return new WaitForSeconds (10);
				CurveInput = CurveValueToChange;
				CurveInputY = 0;
				yield return new WaitForSeconds (10);
				CurveInput = CurveValueToChange;
				CurveInputY = 0;
				yield return new WaitForSeconds (10);
				CurveInput = -CurveValueToChange;
				CurveInputY = CurveValueToChange;
				yield return new WaitForSeconds (10);
				
		
		
				StartCoroutine (ShaderRotator5 ());
		}
	
		/// <summary>
		/// Like ShaderRotator6, but both rates are doubled.
		/// </summary>
		IEnumerator ShaderRotator5 ()
		{
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (5);		
				CurveInput = -CurveValueToChange * 2; 
				CurveInputY = CurveValueToChange * 2; 
				yield return new WaitForSeconds (5);
				CurveInput = -CurveValueToChange * 2;
				CurveInputY = -CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = CurveValueToChange * 2;
				CurveInputY = -CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = CurveValueToChange * 2;
				CurveInputY = CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				
				CurveInput = CurveValueToChange * 2; 
				CurveInputY = CurveValueToChange * 2; 
				yield return new WaitForSeconds (5);
				CurveInput = CurveValueToChange * 2;
				CurveInputY = -CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = -CurveValueToChange * 2;
				CurveInputY = -CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = -CurveValueToChange * 2;
				CurveInputY = CurveValueToChange * 2;
				yield return new WaitForSeconds (5);
				CurveInput = 0.0f; 
				CurveInputY = 0.0f; 
				yield return new WaitForSeconds (5);		
		
				// Restarts the cycle.
				StartCoroutine (ShaderRotatorY ());
		}
	
		/// <summary>
		/// The rate is added once per frame, with no frame-time scaling. At 60 frames per second
		/// with CurveValueToChange 0.1, a 10-second step moves the offset 0.1 × 600 = 60, or 30 at
		/// 30 frames per second.
		/// </summary>
		void Update () 
		{
				// After the game ends the totals freeze, while the coroutines keep changing the
				// rates.
				if (allMat.Count != 0 && !GameGUIFSM.GameEnd) {
						Debug.Log ("jk");
						cv = cv +CurveInput;
						cvv=cvv+ CurveInputY ;
						
						foreach (Material tmpmat in allMat) {
        
								// x is cv and y is cvv; z and w stay zero.
								tmpmat.SetVector ("_QOffset", new Vector4 (cv,cvv, 0, 0));
				
						}
				}
		}
}
