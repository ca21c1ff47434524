/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class TiLiFx : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {
	
	}
}
