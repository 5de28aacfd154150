/*
 * Shows the player's credit count in a child text label, refreshed every half second for as long
 * as the object is active, and only in free-to-play builds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CreditsMap : MonoBehaviour
{
    private Text creditsText;

    void Start()
    {
        if (!Config.FREE_TO_PLAY)
        {
            gameObject.SetActive(false);
            return;
        }
        // CreditsImageT is kept only off small screens and CreditsImageP only on them, so at most
        // one of the pair stays active.
        if (name.Equals("CreditsImageT") && Utils.IsSmallScreen())
        {
            gameObject.SetActive(false);
            return;
        }
        if (name.Equals("CreditsImageP") && !Utils.IsSmallScreen())
        {
            gameObject.SetActive(false);
            return;
        }
        creditsText = transform.GetChild(0).transform.GetComponent<Text>();
        StartCoroutine(UpdateCredits());
    }
    IEnumerator UpdateCredits()
    {
        while (true)
        {
            creditsText.text = "" + GameData.GetCredits();
            yield return new WaitForSeconds(.5f);
        }
    }
}
