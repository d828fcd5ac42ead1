/*
 * Scrolls one named texture on the chosen material. The offset is rate times elapsed time wrapped
 * by % 1, so a rate of 1 at time 2.3 gives 0.3. Nothing is written while the renderer is disabled.
 */
using UnityEngine;
 
public class ScrollingUV : MonoBehaviour {
	public int materialIndex = 0;
 
	public float V_AnimationRate = 0.0f;
	public float U_AnimationRate = 1.0f;
	public string textureName ="_MainTex";
	
	void LateUpdate() {
		float offsetX = (U_AnimationRate * Time.time) % 1;
		float offsetY = (V_AnimationRate * Time.time) % 1;
		Vector2 uvOffset = new Vector2( offsetX, offsetY );
		
	    if( GetComponent<Renderer>().enabled ) {
	        GetComponent<Renderer>().materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
		}
	}
}
