using UnityEngine;

/// <summary>
/// On-screen sizes shared by the scripts, taken from the screen so that they fit any device.
/// </summary>
public static class Interface
{
	public static Rect FullScreen {
		get { return new Rect (0, 0, Screen.width, Screen.height); }
	}

	public static float defaultButtonSizeX {
		get { return Screen.width / 10f; }
	}

	public static float defaultButtonSizeY {
		get { return Screen.height / 10f; }
	}
}
