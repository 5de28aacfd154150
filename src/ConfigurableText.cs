using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;
using System.Text.RegularExpressions;




/// <summary>
/// On scene start, downloads the remote message and the ad and extra-life settings and stores them
/// in GameData. A failed download or parse leaves the earlier values in place.
/// </summary>
public class ConfigurableText : MonoBehaviour
{
    private string url = "https://games.example/jmessage";

    IEnumerator Start()
    {
    			// The completed-level count is sent as the progress query parameter.
    			url = url + "android?progress=" + GameData.GetCompletedLevels();
        // Start a download of the given URL
        WWW www = new WWW(url);

        // Wait for download to complete
        yield return www;

        // validate response and whether an error was thrown
        if (www == null || www.text == null || !string.IsNullOrEmpty(www.error))
        {
            Debug.Log("No text in server");
            yield break;
        }

        // validate response is a JSON string
        try
        {
            //Initialize the JSON Node with the obtained text from your external script
            JSONNode N = JSON.Parse(www.text);
            string textToUse = string.Empty;

            Debug.Log("Language "+Application.systemLanguage.ToString());

            // Keys are Unity SystemLanguage names such as "Spanish", with "default" as the
            // fallback. If neither is present, an empty text is stored.
            if (N[Application.systemLanguage.ToString()] != null)
            {
                Debug.Log("Texto para "+Application.systemLanguage.ToString());

                //If the device language matches any of the available translations, retrieve the string
                textToUse = (string) N[Application.systemLanguage.ToString()];

            }
            else if (N["default"] != null)
            {
				Debug.Log("Texto defecto");

                //If the define language does not match, use the defult string
                textToUse = (string) N["default"];

            }

            //Log the final string obtained from the external script

            Debug.Log(textToUse);
            
            //Override existing text
            GameData.SetConfigurableText(textToUse);
			
			if (N["probability"] != null)
            {
				
				// Values arrive as strings. A non-numeric probability or a non-boolean extraLife
				// throws, and the catch then skips every setting after it, including InitAddMode.
				GameData.SetTextProb(int.Parse((string) N["probability"]));
				
			}
			
			if (N["link"] != null)
            {
				Debug.Log(N["link"]);
				
				GameData.SetConfigurableTextLink((string) N["link"]);
				
			}

			if ( N["prefix1"] != null ){
				GameData.SetPrefixIniIncCred(1, (string) N["prefix1"]);
			}
			if ( N["prefix2"] != null ){
				GameData.SetPrefixIniIncCred(2, (string) N["prefix2"]);
			}
			if ( N["extraLife"] != null ){
				Config.EXTRA_LIFE =  bool.Parse((string) N["extraLife"]);
			}
			if ( N["extraLifeFirst"] != null ){
				Config.EXTRA_LIFE_FIRST =  bool.Parse((string) N["extraLifeFirst"]);
			}
            
            //Revenue Model
            string revenueKey = "rev_am_"+ Application.systemLanguage.ToString();

            if (N[revenueKey] != null)
            {
				Debug.Log(revenueKey+"rev_am");

                //If the device language matches any of the available translations, retrieve the string
                string[] revParams = Regex.Split((string) N[revenueKey],",");
				// rev_am holds three comma-separated integers, e.g. "2,5,10". Fewer than three
				// parts throws and ends up in the catch.
				GameData.SetAddMode(int.Parse(revParams[0]), int.Parse(revParams[1]), int.Parse(revParams[2]));

            }
            else if (N["rev_am_default"] != null)
            {
				Debug.Log("Default rev_am");

                //If the define language does not match, use the defult string
                string[] revParams = Regex.Split((string) N["rev_am_default"],",");
				GameData.SetAddMode(int.Parse(revParams[0]), int.Parse(revParams[1]), int.Parse(revParams[2]));

            }

	        // Reached only when everything above parsed without throwing.
	        GameData.InitAddMode();

        }
        catch
        {
            Debug.Log("Invalid JSON");
        }
    }
}
