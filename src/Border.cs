/*
 * Puts the player into border sliding: a collider whose root is tagged Player switches that Player
 * to the border state, with this transform to slide along. Leaving the trigger clears the
 * transform, and Player.Update then restores physics.
 */
using UnityEngine;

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
            
            Player player = col.transform.root.GetComponent<Player>();
            player.currentState = PlayerState.border;
            player.BorderPosition = this.transform;
            // Freezing keeps physics from moving the body while Player.Update translates it by
            // hand.
            if (!player.rigidbody.isKinematic)
            {
                player.rigidbody.velocity = Vector3.zero;
                player.rigidbody.isKinematic = true;
            }

            player.message += "Rampage! \n";
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.transform.root.tag == "Player")
        {
            
            Player player = col.transform.root.GetComponent<Player>();
            player.BorderPosition = null;
        }
    }
}
