/*
 * Spawns the "Explosion" resource at this object's position and rotation and then destroys the
 * object; Detonate does the same after 0.1 seconds.
 */
using UnityEngine;

public class SwitchDestroyObject : MonoBehaviour {
	void Start () {}
	
	void Update () {}

	public void Kill () {
		Instantiate(Resources.Load ("Explosion"),transform.position,transform.rotation);
		Destroy (gameObject);
	}

	void Detonate () {
		Invoke ("Kill",0.1f);
	}
}
