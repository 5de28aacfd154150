// Stand-in for the engine's UI module (UnityEngine.UI): graphics with a colour and an alpha
// cross-fade, text, image and button components. Nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        private float fadeFrom;
        private float fadeTo;
        private float fadeDuration;
        private float fadeElapsed;
        private bool fadeUnscaled;
        private bool fading;

        /// <summary>
        /// Fades color.a toward alpha over duration seconds; duration <= 0 sets it at once.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (duration <= 0f)
            {
                color.a = alpha;
                fading = false;
                return;
            }
            fadeFrom = color.a;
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
            color.a = Mathf.Lerp(fadeFrom, fadeTo, t);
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
