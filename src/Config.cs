using UnityEngine;
using GooglePlayGames;

public static class Config 
{
	// principal
	public static bool DEBUG = false;

	public static	bool 		PLATFORM_DEBUG		= false;
	public static	bool 		LOG 				= false;
	public static	bool 		LOG_DETAIL 			= false;
	public static	bool 		ANALYTICS 			= true;
	public static 	bool 		musicOn 			= true;
	public static	bool 		fxOn 				= true;
	public static	bool 		UNLOCK_ALL_LEVELS 	= false;

    private const  float        timeScaleFast       = 1.15f;
	private static float		timeScalePlay		= 1f;

	public static	string 		levelImproved 		= "_meu";
	public static	string 		levelCompleted 		= "_complete";
	public static	string 		nextLevel 			= "_ok";

	public static	bool 		animacionBotones 	= false;

	public static	int 		CREDIT_INITIAL 		= 5;
	public static	int 		CREDIT_INCREMENT 	= 5;
	public static	int 		CREDIT_RENEW_TIME 	= 300; //en segundos = 5 minutos
	public static	string 		SECURITY_EXP_TIME	= "2016-07-01";
	public static	bool 		DEBUG_HUD_FPS 		= false;
	public static	bool 		DEBUG_FORCE_30_FPS 	= false;

	public static	bool 		RECORD_MODE 		= false;

	public static	bool 		INVERTIR_DIFICULTAD	= true;

	public static	float 		FADE_TIME 			= 0.8f;
	public static	float 		FADE_UI_TIME 		= 0.8f;

	public static	bool 		ANALYTICS_NICE_LEVEL_NAME = true;

	public static	bool 		ANDROID_VERSION 	= true;

	public static	bool 		FREE_TO_PLAY 		= true;

	public static	bool 		AD_MOB 				= true;
	public static	bool 		EXTRA_LIFE 			= true;
	public static	bool 		EXTRA_LIFE_FIRST 	= false;

	/// <summary>
	/// Flips the music flag and starts or stops the ambient track to match. It returns the new
	/// state for the options button.
	/// </summary>
	public static bool Music()//controla el boton que esta% en las opciones
	{
		if (musicOn) 
		{	
			musicOn = false;//cuando va a apagar
			Utils.SoundScript.StopAmbient();

		}
		else 
		{
			musicOn = true;//cuando va a volver a encender
			Utils.SoundScript.PlayAmbient();
		}
		return musicOn;
	}
	
	/// <summary>
	/// Flips only the flag. Nothing that is already playing is stopped here.
	/// </summary>
	public static bool Fx()
	{
		if (fxOn) 
		{
			fxOn = false;
		}
		else 
		{
			fxOn = true;
			
		}
		
		return fxOn;
	}

	/// <summary>
	/// Cycles through sound states: both on goes to music off, then effects off, then both on
	/// again. With music on and effects off, no branch matches and nothing changes.
	/// </summary>
	public static void UnifiedSoundB()
	{

		if (musicOn && fxOn)
		{
			
			Music();//apaga la banda sonora y los efectos
			return;
		}
		else if(!musicOn && fxOn)
		{
			Fx();//apaga los efectos

			return;
		}
		else if(!musicOn & !fxOn)
		{
			Music();//enciende la banda sonora y los efectos
			Fx();
			return;
		}
	}
	
	
	//funciones time que controlan en que momento la fisica se ejecuta.
	public static void TimePlay()
	{
		// Play uses the chosen speed, either 1 or timeScaleFast (1.15), while TimeNormal always
		// sets 1.
		Time.timeScale = timeScalePlay;
	}
	public static void TimeNormal()
	{
		Time.timeScale = 1f;
	}
	public static void TimePause()
	{
		// A time scale of 0 stops physics and scaled time. Unscaled time keeps running.
		Time.timeScale = 0f;
	}

	public static float getTimePlay()
	{
		return timeScalePlay;
	}

	/// <summary>
	/// Switches between 1 and 1.15. It takes effect on the next TimePlay call, not on the current
	/// Time.timeScale.
	/// </summary>
	public static void changeTimePlay()
	{
		// Exact comparison works because only the literals 1 and 1.15f are ever assigned.
		if (timeScalePlay == 1) {
			timeScalePlay = timeScaleFast;
		} else {
			timeScalePlay = 1;
		}
	}
}
