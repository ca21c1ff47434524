/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class JinBiFx : MonoBehaviour {


    void Start () {
	
	}
	
	void Update () {
	
	}
}
