/*
 * This component keeps itself alive across scene loads, activates the Google Play Games platform
 * in Awake, and asks for sign-in only on the first Start of any instance. A successful sign-in
 * reports the total star count. The static report methods do nothing while the user is signed out.
 */
using UnityEngine;
using GooglePlayGames;

public class GameCenterUtils : MonoBehaviour {

	/// <summary>
	/// The flag is static, so later instances skip the prompt. It is set whether or not sign-in
	/// succeeds.
	/// </summary>
	static bool yaHePreguntadoNoMolestar = false;

	void Awake(){

		DontDestroyOnLoad(transform.gameObject); //No se destruye este objeto cuando se destruye la escena

		PlayGamesPlatform.Activate();
	}

	void Start(){
		if(!yaHePreguntadoNoMolestar){
			Social.localUser.Authenticate(AuthenticateSuccess);
			yaHePreguntadoNoMolestar = true;
		}
	}

	public static void ReportScore(  ){

		//ANDROID_HACK !!!!!!
		string scoreLbIdEl = "score";
		string scoreLbIdEa = "score_easy";

		// These assignments replace the initial identifiers, so only these two leaderboard ids are
		// ever used.
		scoreLbIdEl = "LEADERBOARD_ID_NORMAL";
		scoreLbIdEa = "LEADERBOARD_ID_EASY";
		//---------------------------------

		if(Social.localUser.authenticated){
			
			int totalScore = GameData.GetTotalStars();
			string scoreLbId = LevelConfig.GetDifficulty().Equals(Difficulty.NORMAL) ? scoreLbIdEl : scoreLbIdEa;
			Social.ReportScore( totalScore, scoreLbId, ReportSuccess );
		}
	}

	public static void ReportAchievement( string id ){

		if(Social.localUser.authenticated){
			// A progress of 100.0 marks the achievement as fully completed.
			Social.ReportProgress( id, 100.0, ReportSuccess );
		}
	}

	public static void ShowScores(){

		Debug.Log("autenticated?"+Social.localUser.authenticated);

		if( Social.localUser.authenticated ){
			Social.ShowLeaderboardUI();
		}else{

			Debug.Log("Not autenticated, autenticate");

			// When the user is signed out, this call starts sign-in instead of opening the
			// leaderboard, and a success only reports the score.
			Social.localUser.Authenticate(AuthenticateSuccess);
		}
	}

	private static void AuthenticateSuccess( bool isTrue ){
		if(isTrue){
			Debug.Log("Game center autenticate");

			ReportScore(); //Report score on autenticate success

		}else{
			Debug.Log("Game center autenticate fail");
		}
	}

	private static void ReportSuccess( bool isTrue ){
		if(isTrue){
			Debug.Log("Game center score sent");
		}else{
			Debug.Log("Game center score fail");
		}
	}




}
