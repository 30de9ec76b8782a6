using UnityEngine;

/// <summary>
/// Trigger for a rail: a player entering it is pinned kinematic and slides along this transform
/// until leaving.
/// </summary>
public class Border : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.root.tag == "Player")
        {
            
            Player tmp = col.transform.root.GetComponent<Player>();
            tmp.currentState = PlayerState.border;
            tmp.BorderPosition = this.transform;
            // Velocity is cleared before going kinematic so the board carries no momentum when it
            // is released later.
            if (!tmp.rigidbody.isKinematic)
            {
                tmp.rigidbody.velocity = Vector3.zero;
                tmp.rigidbody.isKinematic = true;
            }

            tmp.message += "Rampage! \n";
        }
    }

    /// <summary>
    /// Clearing BorderPosition makes Player drop back to stand and re-enable physics on its next
    /// Update.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.transform.root.tag == "Player")
        {
            
            Player tmp = col.transform.root.GetComponent<Player>();
            tmp.BorderPosition = null;
        }
    }
}
