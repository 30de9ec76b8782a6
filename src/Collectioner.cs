/*
 * Collects tagged objects that hit this one by destroying each, optionally spawning an Explosion
 * in its place, and counting it. Update switches the interface to Win once every object counted at
 * start is collected.
 */
using UnityEngine;

public class Collectioner : MonoBehaviour
{
	public GameObject Explosion;
	public string ObjectTag;
	public bool  ShowInfo = false;
	public int TotalCount = 0;
	public int CurrentCount = 0;

	// Use this for initialization
	void  Start ()
	{
		// With none found at start, the total is 0 and Win follows on the first frame.
		TotalCount = GameObject.FindGameObjectsWithTag (ObjectTag).Length;
	}
	
	// Update is called once per frame
	void  Update ()
	{
		if (ShowInfo) {
			UserInterface.Instance.LeftUpText = CurrentCount + "/" + TotalCount;
		}
		if (CurrentCount >= TotalCount && UserInterface.Instance.Mode != InterfaceMode.Win) {
			UserInterface.Instance.Mode = InterfaceMode.Win;
				}
	}
	
	void  OnCollisionEnter (Collision other){

        if (other.gameObject.tag == ObjectTag)
        {
            if (Explosion != null)
            {
                Instantiate(Explosion, other.transform.position, other.transform.rotation); // particle
            }
            CurrentCount++;
            Destroy(other.gameObject);
           
        }
	}
}
