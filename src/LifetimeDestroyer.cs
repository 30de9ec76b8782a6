using UnityEngine;

/// <summary>
/// Destroys its GameObject once LifeTime seconds have passed since it became active.
/// </summary>
public class LifetimeDestroyer : MonoBehaviour {
    public float LifeTime;
    private float timer;
	// Use this for initialization
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
        // Removal happens on the first frame after the timer exceeds LifeTime, not exactly at it.
        if (timer > LifeTime)
        {
            Destroy(this.gameObject);
        }
        else
        {
            timer += Time.deltaTime;
        }
	}
}
