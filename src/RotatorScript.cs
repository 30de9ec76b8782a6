/*
 * Spins the object at Speed degrees per second about RotateVector, pivoting on its own position
 * or, with BoundsCenterMode, on the centre of its renderer's bounds.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour {
    public bool BoundsCenterMode;
    public float Speed = 1;
    public Vector3 RotateVector = Vector3.up;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!BoundsCenterMode)
        {
            transform.RotateAround(transform.position, RotateVector, Speed * Time.deltaTime);
        }
        else
        {
            transform.RotateAround(renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
        }
	}
}
