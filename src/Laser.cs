/*
 * Runs an endless laser cycle between two child endpoints. Each cycle shows the PreRay warnings
 * for 1.5 seconds, then draws the beam for onTime seconds while testing it for the player. It then
 * hides the beam and warnings and waits offTime before repeating.
 */
using UnityEngine;
using System.Collections;

public class Laser : MonoBehaviour {

  public float onTime = 3;
  public float offTime = 2;

  void Start() {
    StartCoroutine(RayFireCoroutine(1));
  }

  void Update() {
  }

  IEnumerator RayFireCoroutine(float delay) {
    LineRenderer ray = GetComponent<LineRenderer>();
    ray.SetVertexCount(2); /* cuz starts and end */

    yield return new WaitForSeconds(delay);

    while (true) {
      int i = 0;
      Vector3[] points = new Vector3[2];

      // Endpoints are read in child order into a two-slot array, so more than two children would
      // overflow it.
      foreach (Transform child in transform) {
        ray.SetPosition(i, child.position);
        child.Find("PreRay").gameObject.SetActive(true);
        points[i] = child.position;

        i++;
      }

      yield return new WaitForSeconds(1.5f);

      ray.enabled = true;

      float activeTime = onTime;
      float updateInterv = 0.02f;
      // With onTime 3 and a 0.02 step, the beam is checked about 150 times.
      for (float j=0; j<activeTime; j+=updateInterv) {
        yield return new WaitForSeconds(updateInterv);

        RaycastHit hit;
        // Mask 1024 limits the linecast to layer 10.
        if (Physics.Linecast(points[0], points[1], out hit, 1024) && hit.collider.CompareTag(Tag.PLAYER)) {
          hit.collider.SendMessage("Kill");
          /* kill laser so this script will not handle this player dying */
          yield return new WaitForSeconds(1f);
          break;
        }
      }

      ray.enabled = false;

      foreach (Transform child in transform) {
        child.Find("PreRay").gameObject.SetActive(false);
      }

      yield return new WaitForSeconds(offTime);
    }
  }
}
