// Stand-in for the iTween tweening plug-in: Hash, a camera fade (its amount is kept, nothing is
// drawn) that calls back when done, and MoveTo that really moves an object (every ease is linear).
// Each tween is an iTween component on the tweened object that counts scaled time in its Update
// and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring }

    private static GameObject cameraFade;
    /// <summary>How dark the camera fade is, 0 (clear) to 1 (opaque).</summary>
    public static float cameraFadeAmount;

    private bool move;
    private bool fade;
    private Vector3 from;
    private Vector3 to;
    private float fadeFrom;
    private float fadeTo;
    private float time = 1f;
    private float delay;
    private float elapsed;
    private bool begun;
    private bool done;
    private string oncomplete;
    private GameObject oncompletetarget;
    private object oncompleteparams;
    private bool hasParams;

    /// <summary>Builds a Hashtable from alternating keys and values.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>Creates the camera fade object, once (again after it was destroyed).</summary>
    public static void CameraFadeAdd()
    {
        if (cameraFade == null)
        {
            cameraFade = new GameObject("iTween Camera Fade");
            cameraFadeAmount = 0f;
        }
    }

    /// <summary>
    /// Fades to "amount" over "time" after "delay", then sends "oncomplete" (with
    /// "oncompleteparams" when given) to "oncompletetarget".
    /// </summary>
    public static void CameraFadeTo(Hashtable args)
    {
        CameraFadeAdd();
        iTween tween = Launch(cameraFade, args);
        tween.fade = true;
        tween.fadeTo = Convert.ToSingle(args["amount"]);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        tween.move = true;
        tween.to = (Vector3)args["position"];
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    /// <summary>Forgets the camera fade object (for a fresh engine).</summary>
    public static void Reset()
    {
        cameraFade = null;
        cameraFadeAmount = 0f;
    }

    private static iTween Launch(GameObject target, Hashtable args)
    {
        // A new tween replaces the ones already running on the object.
        foreach (iTween old in target.GetComponents<iTween>())
        {
            old.done = true;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        if (args.ContainsKey("time"))
        {
            tween.time = Convert.ToSingle(args["time"]);
        }
        if (args.ContainsKey("delay"))
        {
            tween.delay = Convert.ToSingle(args["delay"]);
        }
        tween.oncomplete = (string)args["oncomplete"];
        tween.oncompletetarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        tween.hasParams = args.ContainsKey("oncompleteparams");
        tween.oncompleteparams = args["oncompleteparams"];
        return tween;
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!begun)
        {
            begun = true;
            from = transform.position;
            fadeFrom = cameraFadeAmount;
        }
        float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        if (move)
        {
            transform.position = t >= 1f ? to : Vector3.Lerp(from, to, t);
        }
        if (fade)
        {
            cameraFadeAmount = Mathf.Lerp(fadeFrom, fadeTo, t);
        }
        if (t < 1f)
        {
            return;
        }
        done = true;
        Destroy(this);
        if (oncomplete != null && oncompletetarget != null)
        {
            if (hasParams)
            {
                oncompletetarget.SendMessage(oncomplete, oncompleteparams, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                oncompletetarget.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
