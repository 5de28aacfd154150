/*
 * Handles the Detonate message by flickering its renderer off and on over 0.7 seconds and then
 * destroying itself. Until that happens, a colliding player is pushed straight away from it with
 * an impulse of 2.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EnergyField : MonoBehaviour {
        
	// Use this for initialization
	void Start () {
        
    }

    void Update()
    {
        
    }

    void Detonate()
    {
        StartCoroutine(DramaticDetonate());
    }

    IEnumerator DramaticDetonate()
    {
        gameObject.GetComponent<Renderer>().enabled = false;

        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<Renderer>().enabled = true;        

        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<Renderer>().enabled = false;


        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<Renderer>().enabled = true;

        yield return new WaitForSeconds(0.2f);

        Destroy(gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {        
        if (collision.gameObject.CompareTag(Tag.PLAYER))
        {
            // Normalizing the direction makes the push the same strength whatever the distance
            // between centres.
            collision.rigidbody.AddForce((collision.transform.position - transform.position).normalized * 2, ForceMode.Impulse);
        }
    }
}
