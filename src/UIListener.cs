/*
 * Dims the joystick buttons to 0.3 alpha while the selected baller's first skill fails its tap
 * condition or the match state isn't Normal, and shows them at 0.8 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIListener : MonoBehaviour {

	private JoystickButtons coreButtons_;
	private CanvasGroup canvasGroup_;

	// Use this for initialization
	void Start () {
		coreButtons_ = transform.parent.GetComponentInChildren<JoystickButtons>();
		canvasGroup_ = coreButtons_.transform.GetComponent<CanvasGroup>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		AI<Baller> ai_ = CoreGameManager.current.selectedBaller.findSkillAI();
		if (!CoreGameManager.current.selectedBaller.data.skills[0].tapAICondition.ready(CoreGameManager.current.selectedBaller, ai_, null)
		    || CoreGameManager.current.matchState != MatchState.Normal)
		{
			canvasGroup_.alpha = 0.3f; 
		}else{
			canvasGroup_.alpha = 0.8f;

		}
	}
}
