/*
 * Level-select cube that shows up to three star sprites for the named level's saved score, spins
 * slowly, and loads that level when touched.
 */
using UnityEngine;

public class MenuCube : MonoBehaviour {

    public string levelName;

    private int stars;
    // Use this for initialization
    void Start () {
        stars = GameData.GetStars(levelName);
        if (stars > 0)
        {
            transform.Search("estrella1").GetComponent<SpriteRenderer>().enabled = true;
        }
        if (stars > 1)
        {
            transform.Search("estrella2").GetComponent<SpriteRenderer>().enabled = true;
        }
        if (stars > 2)
        {
            transform.Search("estrella3").GetComponent<SpriteRenderer>().enabled = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Spins at 20 degrees per second around its local Z axis, at the same rate whatever the
        // frame rate.
        transform.Rotate(0f, 0f, Time.deltaTime * 20f, Space.Self);
	}
    void OnTouched()
    {
        LevelConfig.LoadLevel(levelName);
    }
}
