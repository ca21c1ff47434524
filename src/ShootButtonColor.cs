/*
 * Each frame, measures how far the last ball holder is from the centre of the opposing goal mouth
 * and sorts that distance into bands. The band limits come from
 * CoreGameManager.getDistanseByExpression at rates 0.2 to 1.0. The chosen band sets the shared
 * shootButtonColor and a number on numText_. A selected effect is shown only when the colour is
 * GREEN and the JoystickButton's logic is enabled. Start resets the colour to NONO and the text to
 * "3".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootButtonColor : MonoBehaviour {
	float distanse1;
	float distanse2;
	float distanse3;
	float distanse4;
	float distanse5;

	float rate1;
	float rate2;
	float rate3;
	float rate4;
	float rate5;

	Baller b;

	float distanse;

	JoystickButton shootButton;

	GameObject currentSelectedFx_;

	[SerializeField] protected GameObject[] fxs_;
	[SerializeField] protected Text numText_;
	[SerializeField] protected Text percentText_;

	// Use this for initialization
	void Start () {
        CoreGameManager.current.shootButtonColor = ShootButtonColors.NONO;
		numText_.text = "3";
		percentText_.text = "%";

		shootButton = GetComponent<JoystickButton>();

		// Each rate yields one distance limit through getDistanseByExpression, recomputed every
		// frame for the current holder.
		rate1 = 0.2f;
		rate2 = 0.4f;
		rate3 = 0.6f;
		rate4 = 0.8f;
		rate5 = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// With no holder or no effects, the frame is skipped, so the previous colour and text stay
		// as they were.
		if (CoreGameManager.current.lastHoldingBaller == null || fxs_.Length == 0) return;

		b = CoreGameManager.current.lastHoldingBaller;
		distanse = b.disBetweenTwoPoints(b.transform.position, b.theOtherTeam.goalmouthCenterPoint);

		distanse1 = CoreGameManager.current.getDistanseByExpression(b, rate1);
		distanse2 = CoreGameManager.current.getDistanseByExpression(b, rate2);
		distanse3 = CoreGameManager.current.getDistanseByExpression(b, rate3);
		distanse4 = CoreGameManager.current.getDistanseByExpression(b, rate4);
		distanse5 = CoreGameManager.current.getDistanseByExpression(b, rate5);

		// The first limit the distance fits under wins. For example, a distance above distanse1
		// but within distanse2 gives NONO and "60". Only the nearest band sets GREEN and selects
		// fxs_[0]. The other bands keep whatever effect was selected before, and the branch below
		// hides it.
		if (distanse <= distanse1) {
			CoreGameManager.current.shootButtonColor = ShootButtonColors.GREEN;
			numText_.text = "80";
			currentSelectedFx_ = fxs_[0];
		} else if (distanse <= distanse2) {
			CoreGameManager.current.shootButtonColor = ShootButtonColors.NONO;
			numText_.text = "60";
		} else if (distanse <= distanse3) {
			CoreGameManager.current.shootButtonColor = ShootButtonColors.NONO;
			numText_.text = "40";
		} else if (distanse <= distanse4) {
			CoreGameManager.current.shootButtonColor = ShootButtonColors.NONO;
			numText_.text = "20";
		} else if (distanse <= distanse5) {
			CoreGameManager.current.shootButtonColor = ShootButtonColors.NONO;
			numText_.text = "5";
		} else {
			CoreGameManager.current.shootButtonColor = ShootButtonColors.NONO;
			numText_.text = "3";
		}

		// The effect is hidden while the colour is NONO or the button's logic is disabled, and
		// shown otherwise.
		if (CoreGameManager.current.shootButtonColor == ShootButtonColors.NONO 
			|| (shootButton && !shootButton.logicEnable))
		{
			if (currentSelectedFx_ != null && currentSelectedFx_.activeSelf) {
				currentSelectedFx_.gameObject.SetActive(false);
			}
		} else {
			if (currentSelectedFx_ != null && !currentSelectedFx_.activeSelf) {
				currentSelectedFx_.gameObject.SetActive(true);
			}
		}
	}
}
