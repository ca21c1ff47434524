/*
 * Destroys its own GameObject delay seconds after Start, 1.3 by default, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class YellowCard : MonoBehaviour {
	protected float delay = 1.3f;

	// Use this for initialization
	void Start () {
		StartCoroutine (closeSelf ());
	}

	IEnumerator closeSelf ()
	{
		yield return new WaitForSeconds	(delay);
		UnityEngine.Object.DestroyImmediate (gameObject);
	}
}
