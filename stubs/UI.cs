// Stand-in for the engine's UI module (UnityEngine.UI): graphics with a colour and an alpha
// cross-fade kept apart from it, text, image and button components. Nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>The alpha that CrossFadeAlpha fades; the engine keeps it apart from color.</summary>
        public float crossFadeAlpha = 1f;

        private float fadeFrom;
        private float fadeTo;
        private float fadeDuration;
        private float fadeElapsed;
        private bool fadeUnscaled;
        private bool fading;

        /// <summary>
        /// Fades crossFadeAlpha toward alpha over duration seconds, replacing a fade already running;
        /// duration <= 0 sets it at once.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (duration <= 0f)
            {
                crossFadeAlpha = alpha;
                fading = false;
                return;
            }
            fadeFrom = crossFadeAlpha;
            fadeTo = alpha;
            fadeDuration = duration;
            fadeElapsed = 0f;
            fadeUnscaled = ignoreTimeScale;
            fading = true;
        }

        protected virtual void Update()
        {
            if (!fading)
            {
                return;
            }
            fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = Mathf.Clamp01(fadeElapsed / fadeDuration);
            crossFadeAlpha = Mathf.Lerp(fadeFrom, fadeTo, t);
            if (t >= 1f)
            {
                fading = false;
            }
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
