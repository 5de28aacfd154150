/*
 * Drops three objects to y 0 after a 0.6 s delay on start, keeping each x. On OnTouched it sends
 * the left and right objects up to y 60 and the centre object down to y -60. Only y changes, and x
 * is read at call time.
 */
using UnityEngine;

public class SistemaTutorial : MonoBehaviour {

	public GameObject izquierdo;
	public GameObject centro;
	public GameObject derecho;

	// Use this for initialization
	void Start () {
		Colapsar ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Colapsar()
	{
		iTween.MoveTo(izquierdo,iTween.Hash(
			"position",new Vector3(izquierdo.transform.position.x,0,0),
			"time",0.9,
			"delay",0.6f,
			"easetype", iTween.EaseType.spring));


		iTween.MoveTo(derecho,iTween.Hash(
			"position",new Vector3(derecho.transform.position.x,0,0),
			"time",0.9,
			"delay",0.6f,
			"easetype", iTween.EaseType.spring));

		iTween.MoveTo(centro,iTween.Hash(
			"position",new Vector3(centro.transform.position.x,0,0),
			"time",0.9,
			"delay",0.6f,
			"easetype", iTween.EaseType.spring));
	}

	void Escape()
	{
		iTween.MoveTo(izquierdo,iTween.Hash(
			"position",new Vector3(izquierdo.transform.position.x,60,0),
			"time",0.9,
			"easetype", iTween.EaseType.spring));


		iTween.MoveTo(derecho,iTween.Hash(
			"position",new Vector3(derecho.transform.position.x,60,0),
			"time",0.9,
			"easetype", iTween.EaseType.spring));

		iTween.MoveTo(centro,iTween.Hash(
			"position",new Vector3(centro.transform.position.x,-60,0),
			"time",0.9,
			"easetype", iTween.EaseType.spring));
	}

	/// <summary>
	/// This handles the message MobileMouseMap sends when a touch ends over this object, so it
	/// needs a collider for the raycast to hit.
	/// </summary>
	void OnTouched()
	{
		Escape ();
	}
}
