/*
 * Blinks a text and an icon by counting frames: both show for 40 frames, then hide for 10, and the
 * counter restarts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAJoystickDragNextballerFX : MonoBehaviour {
	[SerializeField]protected Text text_;
	[SerializeField]protected Image icon_;
	private int t=5;
	private int i;

	void Start () {
		
	}
	
	void Update () {
		if(i<=8*t){			
			text_.gameObject.SetActive (true);
			icon_.gameObject.SetActive (true);
			i=i+1;
		}		
		if(i<=10*t&&i>8*t){						
			text_.gameObject.SetActive (false);
			icon_.gameObject.SetActive (false);
			i=i+1;
		}
		if(i>10*t){
			i=0;
		}
	}
}
