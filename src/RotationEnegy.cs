/*
 * On player contact, adds a motorized hinge that joins this object to the player's rigidbody
 * around the back axis at its own origin. The motor drives at target velocity 100 with force 20.
 */
using UnityEngine;

public class RotationEnegy : MonoBehaviour {

    private GameObject player;

	void Start () {
        player = GameObject.FindGameObjectWithTag(Tag.PLAYER);
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(Tag.PLAYER))
        {
            HingeJoint hinge = gameObject.AddComponent<HingeJoint>();
            hinge.anchor = Vector3.zero;
            hinge.connectedBody = player.GetComponent<Rigidbody>();
            hinge.axis = Vector3.back;
            // JointMotor is a struct, so it is edited as a copy and then assigned back.
            JointMotor jointMotor = hinge.motor;
            jointMotor.targetVelocity = 100;
            jointMotor.force = 20;
            hinge.motor = jointMotor;
            hinge.useMotor = true;
        }
        
    }
}
