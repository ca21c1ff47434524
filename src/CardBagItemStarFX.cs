/*
 * Empty marker component; CardBagItem finds star effects by this type and by GameObject name.
 */
using UnityEngine;

public class CardBagItemStarFX : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
