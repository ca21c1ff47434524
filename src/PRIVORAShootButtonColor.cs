/*
 * Each frame it compares the last ball holder's distance to the opposing goal center against five
 * thresholds, obtained from getDistanseByExpression at rates 0.2 to 1.0. It writes the matching
 * number label and sets the manager's shootButtonColor. Only the nearest band sets GREEN and
 * selects the first effect, which is shown while the color is not NONO and the button's logic is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAShootButtonColor : MonoBehaviour {

	private float distanse1;
	private float distanse2;
	private float distanse3;
	private float distanse4;
	private float distanse5;

	private float rate1;
	private float rate2;
	private float rate3;
	private float rate4;
	private float rate5;

	private PRIVORABaller b;
	private float distanse;
	private PRIVORAJoystickButton shootButton;
	private GameObject currentSelectedFx_ ;

	[SerializeField]
	protected GameObject[] fxs_ ;
	[SerializeField]
	protected Text numText_;
	[SerializeField]
	protected Text percentText_;

	private void Start () {
		// These starting values match the farthest band.
		PRIVORACoreGameManager.current.shootButtonColor = PRIVORAShootButtonColors.NONO;
		numText_.text = "3";
		percentText_.text = "%";
		shootButton = GetComponent<PRIVORAJoystickButton> ();
		rate1 = 0.2f;
		rate2 = 0.4f;
		rate3 = 0.6f;
		rate4 = 0.8f;
		rate5 = 1.0f;
	}
	private void Update ()
	{
		// Does nothing without a ball holder or at least one effect.
		if(PRIVORACoreGameManager.current.lastHoldingBaller == null
			|| fxs_.Length == 0)
			return;
		b = PRIVORACoreGameManager.current.lastHoldingBaller;
		distanse = b.disBetweenTwoPoints (b.transform.position,b.theOtherTeam.goalmouthCenterPoint);
		// Thresholds are recomputed every frame because they depend on the current holder.
		distanse1 = PRIVORACoreGameManager.current.getDistanseByExpression (b,rate1);
		distanse2 = PRIVORACoreGameManager.current.getDistanseByExpression (b,rate2);
		distanse3 = PRIVORACoreGameManager.current.getDistanseByExpression (b,rate3);
		distanse4 = PRIVORACoreGameManager.current.getDistanseByExpression (b,rate4);
		distanse5 = PRIVORACoreGameManager.current.getDistanseByExpression (b,rate5);
		// Bands are tested from rate 0.2 upward and the first match wins, e.g. a distance beyond
		// distanse1 but within distanse2 shows 60.
		if (distanse <= distanse1) {
			PRIVORACoreGameManager.current.shootButtonColor = PRIVORAShootButtonColors.GREEN;
			numText_.text = "80";
			// This is the only place the effect is chosen, and it stays selected after leaving the
			// band.
			currentSelectedFx_ = fxs_[0];
		}
		else if(distanse <= distanse2){
			PRIVORACoreGameManager.current.shootButtonColor = PRIVORAShootButtonColors.NONO;
			numText_.text = "60";
		}
		else if(distanse <= distanse3){
			PRIVORACoreGameManager.current.shootButtonColor = PRIVORAShootButtonColors.NONO;
			numText_.text = "40";
		}
		else if(distanse <= distanse4){
			PRIVORACoreGameManager.current.shootButtonColor = PRIVORAShootButtonColors.NONO;
			numText_.text = "20";
		}
		else if(distanse <= distanse5)
		{
			PRIVORACoreGameManager.current.shootButtonColor = PRIVORAShootButtonColors.NONO;
			numText_.text = "5";
		}
		else{
			PRIVORACoreGameManager.current.shootButtonColor = PRIVORAShootButtonColors.NONO;
			numText_.text = "3";
		}
		// The effect hides on NONO or when a button exists with logicEnable off; the activeSelf
		// checks skip redundant SetActive calls.
		if(PRIVORACoreGameManager.current.shootButtonColor == PRIVORAShootButtonColors.NONO 
			|| (shootButton && !shootButton.logicEnable)){
			if(currentSelectedFx_!= null && currentSelectedFx_.activeSelf){
				currentSelectedFx_.gameObject.SetActive(false);
			}
		}
		else{
			if(currentSelectedFx_!= null && !currentSelectedFx_.activeSelf){
				currentSelectedFx_.gameObject.SetActive(true);
			}
		}
	}
}
