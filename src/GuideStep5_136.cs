/*
 * A bare MonoBehaviour whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class GuideStep5_136 : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
