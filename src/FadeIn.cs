/*
 * Covers the screen with a one-pixel black texture that fades toward transparent after a level
 * loads.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {

    Texture2D black;
	// Use this for initialization
	void Start () {
        black = new Texture2D(1, 1);
        black.SetPixels(new Color[] { Color.black });
        black.Apply();
	}

    void OnGUI()
    {
        if (Time.timeSinceLevelLoad < 3f)
        {
            GUI.DrawTexture(Interface.FullScreen, black);

            // The blend factor reaches 1 at two seconds, so the pixel is clear before drawing
            // stops.
            black.SetPixel(0, 0, Color.Lerp(black.GetPixel(0, 0), Color.clear, Time.timeSinceLevelLoad / 2));
            black.Apply();
        }
    }
}
