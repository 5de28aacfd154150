/*
 * On Start, a coroutine runs a one-time death sequence: it flags the death for ads, pushes the
 * body with an impulse and zooms the camera unless on a boss level. One second later it shows the
 * end menu and popups (not in record mode), sets the death message, reports the fail position and
 * counts the death.
 */
using System.Collections;

using UnityEngine;

public class Casco: AffectedByGravity, ITargetable {

  public Vector3 GetTarget () {
    return transform.position;
  }
  void Start() {
    StartCoroutine(Anim());
  }
  IEnumerator Anim() {
    AdUtils.JUST_DIED = true;

    transform.GetComponent<Rigidbody>().AddForce(Normal() * 2f, ForceMode.Impulse);
    if (!Utils.IsBossLevel) {
      Utils.CameraMScript.SetTargetZoom (2f);
    }
    yield return new WaitForSeconds (1);

    if (!Config.RECORD_MODE) {
      Transform endMenu = GameObject.FindGameObjectWithTag(Tag.END_MENU).transform.GetChild(0);
      endMenu.gameObject.SetActive(true);

      VisualUtils.HideSocial();
      VisualUtils.ShowExtraLifePopup();
    }
    LevelInfo levelInfo = LevelConfig.GetActualLevelInfo();
    SocialUtils.SetDieMessage(levelInfo.GetName());

    // The position is reported in cells of 10 units, floored, so x=47, y=-3 gives "4:-1".
    AnalyticsUtils.LevelFail(
      Mathf.FloorToInt(transform.position.x / 10) + ":" +
      Mathf.FloorToInt(transform.position.y / 10)
    );
    GameData.DieInc();
  }
}
