using UnityEngine;

public enum InterfaceMode
{
	Game,
	Win,
	Loose
}

/// <summary>
/// Text on the screen: LeftUpText at the top left, the board's score and messages, and the end of
/// the level once it is won or lost.
/// </summary>
public class UserInterface : MonoBehaviour
{
	public static UserInterface Instance;
	public string LeftUpText;
	public InterfaceMode Mode;

	void Awake ()
	{
		Instance = this;
	}

	void OnGUI ()
	{
		float width = Interface.defaultButtonSizeX * 3;
		float height = Interface.defaultButtonSizeY;
		GUI.Label (new Rect (0, 0, width, height), LeftUpText);
		if (Player.instance != null) {
			GUI.Label (new Rect (Screen.width - width, 0, width, height), "Score: " + (int)Player.instance.score);
			GUI.Label (new Rect (0, height, width, height * 6), Player.instance.message);
		}
		if (Mode != InterfaceMode.Game) {
			GUI.Label (new Rect ((Screen.width - width) / 2, (Screen.height - height) / 2, width, height), Mode.ToString ());
		}
	}
}
