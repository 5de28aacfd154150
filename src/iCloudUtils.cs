/*
 * Keeps per-level star counts for the normal and easy difficulties in step between PlayerPrefs and
 * iCloud. Awake attaches handlers to iCloudManager's static events, starts the manager and runs
 * SyncWithCloud, which requests every level key plus the Intro keys. Each reply goes to
 * OnCloudDataReceivedAction, which keeps the higher value on both sides, with -1 meaning nothing
 * stored. A change reported from another device starts a fresh sync, and DeleteCloudData resets
 * level keys to -1 once the user confirms.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public class iCloudUtils : MonoBehaviour
{
		private void Awake ()
		{
				DontDestroyOnLoad (transform.gameObject);
				
				// Handlers are attached before init and the first sync so that any events those
				// calls raise find them in place.
				iCloudManager.OnCloundInitAction += OnCloundInitAction;
				iCloudManager.OnCloudDataReceivedAction += OnCloudDataReceivedAction;
				iCloudManager.OnCloundDataChangedAction += OnCloundDataChangedAction;
                
				ISN_Singleton<iCloudManager>.instance.init ();
	
				SyncWithCloud ();
		}

		public void SyncWithCloud ()
		{
				// Local progress is backed up before any merge can overwrite PlayerPrefs.
				GameData.BackUpProgress ();

				foreach (string lvlName in LevelConfig.GetAllLevels()) {
						ISN_Singleton<iCloudManager>.instance.requestDataForKey (lvlName + "_" + GameData.GetStarPrefix(Difficulty.NORMAL));
						ISN_Singleton<iCloudManager>.instance.requestDataForKey (lvlName + "_" + GameData.GetStarPrefix(Difficulty.EASY));
				} 

				ISN_Singleton<iCloudManager>.instance.requestDataForKey ("Intro_" + GameData.GetStarPrefix(Difficulty.NORMAL));
				ISN_Singleton<iCloudManager>.instance.requestDataForKey ("Intro_" + GameData.GetStarPrefix(Difficulty.EASY));
		}

		private void OnCloundInitAction (ISN_Result result)
		{
	
				if (result.IsSucceeded) {
						Debug.Log ("iCloud Initialization Success!");
				} else {
						Debug.Log ("iCloud Initialization Failed!");
				}
		}

		private void OnCloudDataReceivedAction (iCloudData data)
		{
				if (data.IsEmpty) {
						Debug.Log ("iCloud data is empty");
                       
                        // A missing local key reads as -1, so only a stored score is pushed to an
                        // empty cloud entry.
                        float prefValue = PlayerPrefs.GetInt (data.key, -1);
	
						if (prefValue > -1) {
								Debug.Log ("No cloud data, update cloud" + data.key + " - " + prefValue);
								ISN_Singleton<iCloudManager>.instance.setFloat (data.key, prefValue);
						}
				} else {
						Debug.Log ("iCloud merge data");
	
						float prefValue = PlayerPrefs.GetInt (data.key, -1);
	
						// The higher value wins in either direction, and equal values change
						// nothing. For example, cloud 2 and local 3 sends 3 to iCloud.
						if (data.floatValue > prefValue) {
								Debug.Log ("Better in cloud, update local" + data.key + " - " + data.floatValue);
								PlayerPrefs.SetInt (data.key, Mathf.RoundToInt (data.floatValue));
						} else if (prefValue > data.floatValue) {
								Debug.Log ("Better local, update cloud" + data.key + " - " + prefValue);
								ISN_Singleton<iCloudManager>.instance.setFloat (data.key, prefValue);
						}
				}
		}

		private void OnCloundDataChangedAction ()
		{
				Debug.Log ("iCloud Cloud Data Was Changed On Other Device");
				SyncWithCloud ();
		}

	
		private void OnDestroy ()
		{
				// The events are static, so removing the handlers stops calls into this destroyed
				// object.
				iCloudManager.OnCloundInitAction -= OnCloundInitAction;
				iCloudManager.OnCloudDataReceivedAction -= OnCloudDataReceivedAction;
				iCloudManager.OnCloundDataChangedAction -= OnCloundDataChangedAction;
		}

		private void onDialogClose (IOSDialogResult result)
		{
				switch (result) {
				case IOSDialogResult.YES:
						Debug.Log ("Yes button pressed");
						ActuallyDeleteCloudData ();
						break;
		
				case IOSDialogResult.NO:
						Debug.Log ("No button pressed");
						break;
				}
		}

		private void ActuallyDeleteCloudData ()
		{
				Debug.Log ("Delete cloud data");
	
				foreach (string lvlName in LevelConfig.GetAllLevels()) {
                        string easyStarPref = lvlName + "_" + GameData.GetStarPrefix(Difficulty.EASY);
						// Writing -1 to both stores makes them equal, so a later merge changes
						// nothing for this key.
						ISN_Singleton<iCloudManager>.instance.setFloat (easyStarPref, -1);
						PlayerPrefs.SetInt (easyStarPref, -1);

						string normalStarPref = lvlName + "_" + GameData.GetStarPrefix(Difficulty.NORMAL);
                        ISN_Singleton<iCloudManager>.instance.setFloat (normalStarPref, -1);
						PlayerPrefs.SetInt (normalStarPref, -1);
				}
		}

		public void DeleteCloudData ()
		{
				IOSDialog dialog = IOSDialog.Create ("Reset Game Progress", "It will delete iCloud data, are you sure?");
				// Nothing is deleted here; deletion runs only when the dialog closes with YES.
				dialog.OnComplete += onDialogClose;
		}
}
