/*
 * Plays the "contnet" animation on start, then closes the animated transform after 1.5 seconds and
 * destroys the object 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;

public class FreeKickBoard : CCMaskBehaviour {

    // Use this for initialization
    void Start () {
        GetComponent<Animator>().Play("contnet");
        StartCoroutine(CloseThis());
    }
	
	IEnumerator CloseThis() {
        yield return new WaitForSeconds(1.5f);
        UIExtend.CCClose(GetComponent<Animator>().transform);
        yield return new WaitForSeconds(0.4f);
        Destroy(gameObject);
    }
}
