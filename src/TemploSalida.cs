/*
 * A level exit. When the player enters, it hides the pause UI, ends the level, and tweens the
 * player 1.1 units below the exit over 0.2 seconds. It then shows the level-complete panel,
 * focuses and zooms the camera here, and disables sound effects.
 */
using UnityEngine;

public class TemploSalida : MonoBehaviour, ITargetable
{
	void OnTriggerEnter(Collider other)
	{		
		if (other.HasTag(Tag.PLAYER))
		{	
			VisualUtils.HidePause();
			Utils.PlayerScript.ExitLevel();
			iTween.MoveTo(other.gameObject, transform.position + Vector3.down*1.1f, 0.2f);
			
			GameObject.Find("LevelCompleteParent").transform.GetChild(0).gameObject.SetActive(true);

			Utils.CameraMScript.SetTarget(this.gameObject);
			Utils.CameraMScript.SetTargetZoom(3f, false);

			Utils.SoundScript.TemporallyDisableEffects();
		}
	}

    public virtual Vector3 GetTarget()
    {
            return transform.position + Vector3.up * 1.5f;
    }
}
