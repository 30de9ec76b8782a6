using UnityEngine;

/// <summary>
/// Follows the target's position and yaw only, keeping this object's own pitch and roll.
/// </summary>
public class ShadowProjectorFollow : MonoBehaviour {
    public Transform target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = target.position;
        transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, target.eulerAngles.y, transform.eulerAngles.z));
	}
}
