using UnityEngine;

/// <summary>
/// Orbits this object around RotatePoint at Speed degrees per second; RotatePoint must be assigned.
/// </summary>
public class RotateAroundScript : MonoBehaviour {
    public Transform RotatePoint;
    public float Speed = 1;
    public Vector3 RotateVector = Vector3.up;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.RotateAround(RotatePoint.position,RotateVector, Speed * Time.deltaTime);
	}
}
