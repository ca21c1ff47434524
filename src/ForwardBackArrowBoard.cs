/*
 * Holds back and forward Button references set in the Inspector; Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForwardBackArrowBoard : MonoBehaviour 
{
	[SerializeField]
	public	Button 				backButton;
	[SerializeField]
	public	Button 				forwardButton;



	void Start() {
		
	}

}
