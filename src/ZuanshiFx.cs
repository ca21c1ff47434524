/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class ZuanshiFx : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {
	
	}
}
