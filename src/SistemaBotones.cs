/*
 * Moves left and right objects from x ±65 to ±16 and lifts the centre button away, or starts them
 * already in that end layout when Config.animacionBotones is set. Start schedules the collapse for
 * eight seconds later. Colapsar sets that shared flag, so a later Start takes the end layout.
 * Start and Colapsar both refresh the lock sprite and the world star counts, and the close button
 * is faded in once the motion is done.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class SistemaBotones : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// After a collapse the centre button and name are hidden and the sides sit at ±16,
		// matching where Colapsar leaves them.
		if (Config.animacionBotones)
		{
			boton.SetActive (false);
			nombre.SetActive (false);
			izquierdo.transform.position = new Vector3 (-16, 3, 0);
			derecho.transform.position = new Vector3 (16, 3, 0);
		} 
		else 
		{
			izquierdo.transform.position = new Vector3 (-65, 3, 0);
			derecho.transform.position = new Vector3 (65, 3, 0);
		}
		RefrescarMarcadores ();

		// This is found by name, so it stays null when no Button_OFF object exists; MostrarCerrar
		// checks for that.
		cerrarJuego = GameObject.Find ("Button_OFF");

		if (Config.animacionBotones)
		{
			Invoke ("MostrarCerrar", 0.5f);
		}

		// ColapsarRetardo re-checks the flag when this fires, so the timed collapse is skipped if
		// the flag is already set.
		Invoke ("ColapsarRetardo", 8);
	}
	
	// Update is called once per frame
	void Update () {

	}
		
	void Colapsar()
	{
		// If an expiry time is configured and the local time is past it, the analytics helper runs
		// before the collapse continues.
		if (Config.SECURITY_EXP_TIME != null) {
			if (System.DateTime.Now > DateTime.Parse (Config.SECURITY_EXP_TIME)) {

				FabricAnalyticsUtils.AndroidOldVersion ();
			}
		}

		// This is set before the moves so that ColapsarRetardo and the next Start see the menu as
		// collapsed.
		Config.animacionBotones = true;

		Utils.SoundScript.Play ("Anillo3");

		iTween.MoveTo(izquierdo,iTween.Hash(
			"position",new Vector3(-16,3,0),
			"time",0.9,
			"easetype", iTween.EaseType.spring));


		iTween.MoveTo(derecho,iTween.Hash(
			"position",new Vector3(16,3,0),
			"time",0.9,
			"easetype", iTween.EaseType.spring));

		// The centre button leaves upward to y 50 in 0.7 s, slightly ahead of the 0.9 s side
		// moves.
		iTween.MoveTo(boton,iTween.Hash(
			"position",new Vector3(0,50,0),
			"time",0.7,
			"easetype", iTween.EaseType.spring));

		Invoke ("OcultarNombre",0.1f);

		RefrescarMarcadores ();

		GameData.InitCredits ();

		// After 1 s the 0.9 s side moves have finished, so the close button appears once they
		// settle.
		Invoke ("MostrarCerrar", 1);
	}

	void ColapsarRetardo()
	{
		if (!Config.animacionBotones) {
			Colapsar ();
		}
	}

	void RefrescarMarcadores()
	{
		GameObject l = GameObject.Find ("lock");

		if (l != null)
		{
			// The lock sprite is hidden when world 2 is unlocked or all levels are unlocked, and
			// shown otherwise.
			if (GameData.World2Unlocked () || Config.UNLOCK_ALL_LEVELS) 
			{
				l.GetComponent<SpriteRenderer> ().enabled = false;
			}
			else 
			{
				l.GetComponent<SpriteRenderer> ().enabled = true;
			}
		}

		if (GameObject.Find ("TextWorld1") != null)
		{
			GameObject.Find ("TextWorld1").GetComponent<Text> ().text = GameData.GetWorldStars (1).ToString ();
		}

		if (GameObject.Find ("TextWorld2") != null)
		{
			GameObject.Find ("TextWorld2").GetComponent<Text> ().text = GameData.GetWorldStars (2).ToString ();
		}
	}

	public GameObject izquierdo;
	public GameObject derecho;
	public GameObject boton;
	public GameObject nombre;
	public GameObject cerrarJuego;

	void OcultarNombre()
	{
		nombre.SetActive (false);
	}

	void MostrarCerrar()
	{
		if (cerrarJuego != null)
		{
			// Alpha is dropped to zero at once (a zero-time fade, not cancelled by the next one) before
			// fading to full, so the fade always starts from invisible.
			cerrarJuego.GetComponent<Image> ().CrossFadeAlpha (0, 0, true);
			cerrarJuego.GetComponent<Image> ().color = Color.white;
			cerrarJuego.GetComponent<Image> ().CrossFadeAlpha (1, 0.5f, true);
			cerrarJuego.GetComponent<Button> ().interactable = true;
		}
	}
}
