using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Visual helpers shared by the scripts. Scene objects looked up by name: "MenuPanel",
/// "CreditsPopupParent" (with "WaitText" and "AdText"), and under the end menu "ShareTwitter",
/// "ShareFacebook" and "ExtraLife".
/// </summary>
public static class VisualUtils
{
    // Kept when hidden, since an inactive object can't be found by tag.
    private static GameObject pauseButton;

    public static void CreateExplosion(string prefab, Vector3 position) {
        Object.Instantiate(Resources.Load(prefab), position, Quaternion.identity);
    }

    private static Transform EndMenu() {
        return GameObject.FindGameObjectWithTag(Tag.END_MENU).transform.GetChild(0);
    }

    /// <summary>
    /// The Android build keeps only its own share button.
    /// </summary>
    public static void HideSocial() {
        if (!Config.ANDROID_VERSION) return;
        Transform endMenu = EndMenu();
        foreach (string buttonName in new string[] { "ShareTwitter", "ShareFacebook" }) {
            Transform button = endMenu.Search(buttonName);
            if (button != null) button.gameObject.SetActive(false);
        }
    }

    public static void ShowExtraLifePopup() {
        if (Config.EXTRA_LIFE && !LevelConfig.IsActualNotElegibleForAds()) {
            EndMenu().Search("ExtraLife").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Loads ahead of play the explosion prefabs that level objects create.
    /// </summary>
    public static void PrepopulateDynamic() {
        Resources.Load("ExplosionTrianguloRojo");
        Resources.Load("Explosion");
        Resources.Load("ConeExplosion");
    }

    /// <summary>
    /// Grows the object by scale over 0.1 s and brings it back over another 0.1 s.
    /// </summary>
    public static IEnumerator ResaltarC(GameObject target, float scale) {
        Vector3 original = target.transform.localScale;
        Vector3 grown = original * scale;
        for (float t = 0f; t < 1f; t += Time.deltaTime / 0.1f) {
            target.transform.localScale = Vector3.Lerp(original, grown, t);
            yield return null;
        }
        for (float t = 0f; t < 1f; t += Time.deltaTime / 0.1f) {
            target.transform.localScale = Vector3.Lerp(grown, original, t);
            yield return null;
        }
        target.transform.localScale = original;
    }

    public static void HidePannel() {
        GameObject panel = GameObject.Find("MenuPanel");
        if (panel != null) panel.SetActive(false);
    }

    /// <summary>
    /// Free to play with no credit left: shows the credits popup and returns true. Otherwise
    /// spends a credit (free to play only) and returns false.
    /// </summary>
    public static bool CreditsPopupCheck() {
        if (!Config.FREE_TO_PLAY) return false;
        if (GameData.GetCredits() <= 0) {
            Transform popup = GameObject.Find("CreditsPopupParent").transform.GetChild(0);
            popup.gameObject.SetActive(true);
            string[] texts = LocalizedAdsDic.GetAdsLocalized(Application.systemLanguage.ToString());
            popup.Search("WaitText").GetComponent<Text>().text = texts[0];
            popup.Search("AdText").GetComponent<Text>().text = texts[1];
            return true;
        }
        GameData.DecrementCredits();
        return false;
    }

    public static void FadeOutUI(float time) {
        foreach (Graphic graphic in Object.FindObjectsOfType<Graphic>()) {
            graphic.CrossFadeAlpha(0f, time, true);
        }
    }

    public static void HidePause() {
        GameObject found = GameObject.FindGameObjectWithTag(Tag.PAUSE_BUTTON);
        if (found != null) {
            pauseButton = found;
            pauseButton.SetActive(false);
        }
    }

    public static void ShowPauseButton() {
        if (pauseButton != null) pauseButton.SetActive(true);
    }

    /// <summary>
    /// Blinks the renderers three times, 0.2 s per step, then destroys the object.
    /// </summary>
    public static IEnumerator BlinkDestroyC(Transform target) {
        Renderer[] renderers = target.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < 6; i++) {
            foreach (Renderer r in renderers) r.enabled = !r.enabled;
            yield return new WaitForSeconds(0.2f);
        }
        Object.Destroy(target.gameObject);
    }
}
