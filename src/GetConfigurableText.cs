/*
 * Shows a configurable banner text and, once shown, slides it down each frame until its anchored y
 * drops below -40. Entry 0 of the banner data is the text and entry 1 a whole-number chance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetConfigurableText : MonoBehaviour {
    bool show = false;
    float increment = 90;
    void Start() {
        GameData.InitConfigurableBanner();
        transform.GetChild(0).GetComponent<Text>().text = GameData.GetConfigurableBanner()[0];
        // For example, "30" shows the banner about 30% of the time, and only when the text exceeds
        // 3 characters and the player has over one star. A non-numeric entry makes int.Parse
        // throw.
        show = int.Parse(GameData.GetConfigurableBanner()[1]) > Random.Range(0f, 99f) && GameData.GetConfigurableBanner()[0].Length > 3 && GameData.GetTotalStars() > 1;
    }
    void Update() {
        if (!show || transform.GetComponent<RectTransform>().anchoredPosition.y < -40 || !Config.animacionBotones) return;
        transform.position -= Vector3.up * increment * Time.deltaTime;
    }
    public void HideConfText() {
        // A negative increment makes Update move the banner up, and this line adds an immediate
        // step of two frames.
        increment = -90;
        transform.position -= Vector3.up * increment * 2 * Time.deltaTime;
    }
}
