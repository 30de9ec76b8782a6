using UnityEngine;

public class Terminator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Clears the rail link on exit so Player releases rail mode.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.transform.root.tag == "Player")
        {

            Player player = col.transform.root.GetComponent<Player>();
            player.BorderPosition = null;
        }
    }
}
