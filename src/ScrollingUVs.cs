/*
 * Scrolls the first material's main texture every frame. The offset grows by 0.5 per second on
 * both axes, so after 4 s it is (2, 2).
 */
using UnityEngine;

public class ScrollingUVs : MonoBehaviour
{
	public Vector2 uvAnimationRate = new Vector2(.5f,.5f);
	Vector2 uvOffset = Vector2.zero;
	
	void LateUpdate()
	{
		// The rate is set to (0.5, 0.5) every frame before use.
		uvAnimationRate = new Vector2(.5f,.5f);
		uvOffset += (uvAnimationRate*Time.deltaTime);
		// The offset keeps accumulating while the renderer is off, but it is only pushed to the
		// material while the renderer is on.
		if (GetComponent<Renderer>().enabled)
		{
			GetComponent <Renderer>().materials[0].SetTextureOffset ("_MainTex", uvOffset);
		}
	}
	
}
