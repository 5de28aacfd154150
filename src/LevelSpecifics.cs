/*
 * Applies per-level setup at start, driven by inspector fields. It starts the sound environment,
 * then, depending on the environment, either prepopulates dynamic visuals or, for the UNCHI
 * environments, runs a timed camera sequence on the boss and holds the Templo_entrada animator.
 * Optional flags schedule a zoom cap, switch the camera mode, or turn off particles under objects
 * named Llama or Spikes.
 */
using UnityEngine;

public class LevelSpecifics : MonoBehaviour
{
    public Sound.SoundEnvironment environment = Sound.SoundEnvironment.LEVEL;
    public bool forceZoom11;
    public bool startInMasive;
    public bool desactivaParticulas;

    void Awake() {

    }

    void Start(){
        // AUDIO
        Utils.SoundScript.LevelStart(environment);
        if (environment.Equals(Sound.SoundEnvironment.LEVEL) || environment.Equals(Sound.SoundEnvironment.LEVEL2))
        {
            VisualUtils.PrepopulateDynamic();
        }
        if (environment.Equals(Sound.SoundEnvironment.UNCHI) || environment.Equals(Sound.SoundEnvironment.UNCHI2))
        {
            Utils.PlayerScript.SetPerdidoEnEspacioTime(2f);
            StartCoroutine(PezEspecifics());
            StartCoroutine(Puerta());
        }

        if (forceZoom11) {
            // Invoke calls these methods by name, so renaming ChangeZoom11 or StartInMasive breaks
            // the delayed call without any compile error.
            Invoke("ChangeZoom11", 2f);
        }
        if (startInMasive) {
            Invoke("StartInMasive", 0.5f);
        }
        if (desactivaParticulas) {
            DesactivaParticulas();
        }
    }
    private void StartInMasive() {
        Utils.CameraMScript.SetCameraMode(true);
    }
    private void ChangeZoom11() {
        // Only caps the zoom at 1.2; a target already at or below 1.2 is left as it is.
        if (Utils.CameraMScript.targetZoom > 1.2f) {
            Utils.CameraMScript.SetTargetZoom(1.2f, false); 
        }
    }

    private System.Collections.IEnumerator PezEspecifics() {
        // Timeline: at 0.1 s the camera zooms to 0.6 on the Boss-tagged object, at about 7.1 s it
        // follows the player again, and at 10.1 s it settles on zoom 1.2 on small screens or 1.0
        // otherwise.
        yield return new WaitForSeconds(0.1f);

        //ZOOM
        Utils.CameraMScript.SetTargetZoom(0.6f, true);
        Utils.CameraMScript.SetTarget(GameObject.FindGameObjectWithTag("Boss"),true);

        yield return new WaitForSeconds(6f);
        Utils.CameraMScript.SetTargetZoom(0.6f, false);
        yield return new WaitForSeconds(1f);
        Utils.CameraMScript.SetTarget(GameObject.FindGameObjectWithTag(Tag.PLAYER));
        yield return new WaitForSeconds(3f);
        float pezZoom=Utils.IsSmallScreen()?1.2f:1.0f;
        Utils.CameraMScript.SetTargetZoom(pezZoom, false);

    }
    System.Collections.IEnumerator Puerta()
    {
        Animator puertaAnimator = GameObject.Find("Templo_entrada").GetComponent<Animator>();
        // A speed of 0.01 all but freezes the animation for four seconds, after which it plays at
        // normal speed.
        puertaAnimator.speed = 0.01f;
        yield return new WaitForSeconds(4f);
        puertaAnimator.speed = 1f;
    }
    void DesactivaParticulas()
    {
        GameObject[] allObjects = GameObject.FindObjectsOfType<GameObject>();
        foreach (GameObject element in allObjects)
        {
            if (element.name.Equals("Llama") || element.name.Equals("Spikes"))
            {
                ParticleSystem particleSystem = element.GetComponentInChildren<ParticleSystem>();
                if (particleSystem != null)
                {
                    particleSystem.gameObject.SetActive(false);
                }
            }
        }
    }
}
