using System.Collections;
using UnityEngine;

/// <summary>
/// Sound effects and the looping ambient, on the object tagged "Sound". Clips are loaded from
/// Resources by name: effects by their name, ambients as "Ambient_" + environment, "Baile".
/// </summary>
public class Sound : MonoBehaviour
{
    public enum Clips { COLLECTOR_ESPECIAL, DAMAGE, DISCOVER, LUZ, METEOR, SPRING }

    public enum SoundEnvironment { LEVEL, LEVEL2, UNCHI, UNCHI2, MAPA }

    // Static so they outlive the scene that set them.
    private static SoundEnvironment currentEnvironment = SoundEnvironment.MAPA;
    private static bool effectsHeldOff;
    private static float effectsReleaseTime;

    private AudioSource effects;
    private AudioSource ambient;

    public static SoundEnvironment CurrentEnvironment {
        get { return currentEnvironment; }
    }

    void Awake() {
        effects = GetComponent<AudioSource>();
        if (effects == null) effects = gameObject.AddComponent<AudioSource>();
        ambient = gameObject.AddComponent<AudioSource>();
        ambient.loop = true;
    }

    /// <summary>
    /// True when the ambient track changes between the two environments.
    /// </summary>
    public static bool ShouldMakeTrans(SoundEnvironment from, SoundEnvironment to) {
        return from != to;
    }

    public void Play(Clips clip) {
        Play(clip.ToString());
    }

    public void Play(string clipName) {
        // Real time, since the hold usually spans a scene change.
        if (effectsHeldOff && Time.unscaledTime >= effectsReleaseTime) effectsHeldOff = false;
        if (!Config.fxOn || effectsHeldOff) return;
        effects.PlayOneShot(Resources.Load<AudioClip>(clipName));
    }

    public void LevelStart(SoundEnvironment environment) {
        bool samePlaying = ambient.isPlaying && environment == currentEnvironment;
        currentEnvironment = environment;
        effectsHeldOff = false;
        if (!samePlaying && Config.musicOn) PlayAmbient();
    }

    public void PlayAmbient() {
        if (!Config.musicOn) return;
        ambient.clip = Resources.Load<AudioClip>("Ambient_" + currentEnvironment);
        ambient.volume = 1f;
        ambient.Play();
    }

    public void StopAmbient() {
        ambient.Stop();
    }

    /// <summary>
    /// The dance track takes the ambient's place, as music.
    /// </summary>
    public void PlayBaile() {
        if (!Config.musicOn) return;
        ambient.clip = Resources.Load<AudioClip>("Baile");
        ambient.volume = 1f;
        ambient.Play();
    }

    /// <summary>
    /// Holds effects off for one second of real time.
    /// </summary>
    public void TemporallyDisableEffects() {
        effectsHeldOff = true;
        effectsReleaseTime = Time.unscaledTime + 1f;
    }

    public void FadeOut() {
        StartCoroutine(FadeOutC());
    }

    private IEnumerator FadeOutC() {
        while (ambient.volume > 0f) {
            ambient.volume = Mathf.MoveTowards(ambient.volume, 0f, Time.unscaledDeltaTime / Config.FADE_TIME);
            yield return null;
        }
        ambient.Stop();
        // Full volume again for the next play.
        ambient.volume = 1f;
    }
}
