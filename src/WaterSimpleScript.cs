/*
 * Shifts the material's texture offset by offestValue each physics step, animating a scrolling
 * surface.
 */
using UnityEngine;

public class WaterSimpleScript : MonoBehaviour
{
	private Renderer rend;
	public Vector2 offestValue;
	
    // Use this for initialization
    void Start()
    {
		rend = renderer;
    }

    void FixedUpdate()
    {
        rend.material.mainTextureOffset += offestValue;
        
    }
}
