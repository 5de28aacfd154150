/*
 * Measures frame rate in half-second windows, shows it on debug labels with a running average, a
 * drop count and the camera zoom, and lowers the frame-rate target from 60 to 30 when performance
 * stays poor. Update sums per-frame samples and, at each window's end, adds the window mean to a
 * running total that GetAverageFps and OnDestroy read. On destroy the average goes to analytics if
 * enough windows were seen, and temporary game data is persisted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class HUDFPS : MonoBehaviour
{
    const float updateInterval = 0.5f;

    float accum = 0.0f; // FPS accumulated over the interval
    int frames = 0; // Frames drawn over the interval
    float timeleft; // Left time for current interval
    Text textMeshFPS;
    Text textMeshVelocity;
    Text textMeshZoom;
    tk2dCamera cameraScript;

    /// <summary>
    /// Seeded as one 60 FPS window so the running average starts at 60 and the division never hits
    /// zero; after windows of 50 and 40 it reads (60+50+40)/3 = 50.
    /// </summary>
    float acumFps = 60.0f;
    int ciclesFPS=1;
    int drops = 0;
    bool safeFpsMode = false;

    void Awake() {
        Application.targetFrameRate = 60;
        if (Config.DEBUG_FORCE_30_FPS && Config.DEBUG_HUD_FPS) {
            SafeFPSMode();
        }
    }

    void Start()
    {
        textMeshFPS = GameObject.Find("FPS").GetComponent<Text>();
        textMeshVelocity = GameObject.Find("Velocity").GetComponent<Text>();
        textMeshZoom = GameObject.Find("Zoom").GetComponent<Text>();
        timeleft = updateInterval;
        cameraScript = Camera.main.GetComponent<tk2dCamera>();

        if (Config.DEBUG)
        {
            transform.Search("LevelName").GetComponent<Text>().text = LevelConfig.GetInternalLevelName();
        }       
    }
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds timeScale/deltaTime, and dividing by the frame count at the window's end
        // gives the window's mean rate.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        // Interval ended - update GUI text and start new interval				
        if (timeleft <= 0.0)
        {
            //Reset to white
            textMeshFPS.color = Color.white;
            textMeshVelocity.color = Color.white;
            float fps = accum / frames;

            if (Config.DEBUG_HUD_FPS)
            {
                // display no fractional digits (f0 format)
                textMeshFPS.text = string.Format("{0:F0} FPS", fps);
                if (fps < 58)
                {
                    textMeshFPS.color = Color.blue;
                }
                if (fps < 45)
                {
                    textMeshFPS.color = Color.red;
                }

                textMeshVelocity.text = string.Format("{0:F0} aFPS", (acumFps / ciclesFPS)) + " D:" + drops;
                textMeshZoom.text = string.Format("Z: {0:F2}", cameraScript.ZoomFactor);
            }
            if (fps<45) {
                drops++;
            }
            acumFps += fps;
            ciclesFPS++;


            // Safe mode needs more than ten slow windows and a running average under 45; once it
            // is on, this class never restores the 60 target.
            if (drops>10 && acumFps / ciclesFPS<45)  {
                SafeFPSMode();
            }

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

    //Starting the animation as 30FPS
    private void SafeFPSMode() {
        Application.targetFrameRate = 30;
        safeFpsMode = true;
    }

    void OnDestroy() {
        // Reports only after at least 60 completed windows, about thirty seconds of play, since
        // the count starts at one.
        if (ciclesFPS>60) {
            float averageFps = acumFps / ciclesFPS;
            string level = LevelConfig.GetNiceDescriptiveLevelName();
            if (!level.Contains("Undefined")) {
                AnalyticsUtils.AverageFPS(LevelConfig.GetNiceDescriptiveLevelName(), averageFps, safeFpsMode);
            }
        }        
        GameData.PersistTempInc();
    }

    //PUBLIC GETTERS
    public float GetAverageFps() {
        return acumFps / ciclesFPS;
    }
}
