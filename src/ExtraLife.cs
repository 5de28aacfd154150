/*
 * Offers a rewarded video ad that revives the player after death. Start hides the button when no
 * ad is ready and sets its label by system language. ShowRewardedAd plays the ad, and
 * HandleShowResult starts the revive coroutine only when the ad finished. The revive clears the
 * last planet, spawns a new player above it, resets camera, platforms and HUD, then hides the end
 * menu and this button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ExtraLife : MonoBehaviour { 
    // Start is called before the first frame update
    void Start() {
        // With no rewarded video ready the button is hidden, but the label below is still set.
        if (!Advertisement.IsReady ("rewardedVideo")) {

            this.gameObject.SetActive (false);
        }

        // Takes the first Text found under this object; Spanish system language gets its own
        // label, every other language keeps the English one.
        Text button = transform.GetComponentInChildren<Text> ();
        button.text = "REVIVE";
        if (Application.systemLanguage.Equals (SystemLanguage.Spanish)) {
            button.text = "REVIVIR";
        }
    }

    public void ShowRewardedAd() {
        if (Advertisement.IsReady ("rewardedVideo")) {
            // The result arrives later through HandleShowResult, so the revive waits until the ad
            // has closed.
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show ("rewardedVideo", options);

            FabricAnalyticsUtils.AddStartedExtraLife ();
        }
    }

    void HandleShowResult(ShowResult result) {
        // Only a finished ad revives; skipped and failed ads just log, leaving the end menu in
        // place.
        switch (result) {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                this.Resucitar ();

                FabricAnalyticsUtils.AddFinishedExtraLife ();
                break;
            case ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
        }
    }


    private void Resucitar() {
        this.StartCoroutine (this.ResucitarC ());
    }

    private IEnumerator ResucitarC() {
        Transform lastPlanet = Utils.PlayerHudScript.GetLastPlanet ();
        lastPlanet.BroadcastMessage ("MegaKill", SendMessageOptions.DontRequireReceiver);
        lastPlanet.BroadcastMessage ("Kill", SendMessageOptions.DontRequireReceiver);

        // Waits one physics step so the kill broadcasts above take effect before the new player is
        // spawned.
        yield return new WaitForFixedUpdate ();

        // Spawns half of GetWorldUnits plus one unit above the planet's centre; with 4 world units
        // that is 3 units straight up.
        Vector3 playerPos = lastPlanet.position + Vector3.up * (lastPlanet.GetWorldUnits () / 2f + 1f);

        GameObject player = (GameObject) Instantiate (Resources.Load ("Hemera"), playerPos, Quaternion.identity);
        GameObject.FindGameObjectWithTag (Tag.PLAYER_HEAD).GetComponent<AudioListener> ().enabled = false;

        //Reset values
        Utils.ResetPlayer ();
        Utils.CameraMScript.SetTarget (player);

        Utils.CameraMScript.SetDefaultExtraLife ();
        this.ResetPlatforms ();

        Utils.PlayerHudScript.AddHeart ();
        Utils.PlayerScript.InmuneInExtraLife ();

        GameObject.Find ("HemeraAlma(Clone)").SetActive (false);

        VisualUtils.ShowPauseButton ();

        Transform endMenu = GameObject.FindGameObjectWithTag (Tag.END_MENU).transform.GetChild (0);
        endMenu.gameObject.SetActive (false);

        // Must stay the last step: deactivating this object stops coroutines running on it.
        this.gameObject.SetActive (false);
    }

    private void ResetPlatforms() {
        GameObject[] planetas = GameObject.FindGameObjectsWithTag (Tag.PLANET);

        foreach (GameObject p in planetas) {
            p.BroadcastMessage ("ResetPlatform", SendMessageOptions.DontRequireReceiver);
        }
    }
}
