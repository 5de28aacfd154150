/*
 * Each frame, when the first touch ends, casts a main-camera ray through that screen point and
 * sends OnTouched to the first object hit.
 */
using UnityEngine;

public class MobileMouseMap : MonoBehaviour {

	void Update () {
		if(Input.touchCount > 0 ){
			Vector2 mPosition = Input.GetTouch(0).position;
			TouchPhase mPhase = Input.GetTouch(0).phase;

			if(mPhase.Equals(TouchPhase.Ended)){
				Ray ray=Camera.main.ScreenPointToRay(mPosition);
				RaycastHit result;

				if(Physics.Raycast(ray,out result)){
					result.collider.gameObject.SendMessage("OnTouched");
				}
			}
		}
	}
}
