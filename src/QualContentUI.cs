/*
 * Maps the on/off flags of a QualitySetData to six toggle groups and to the show switches on
 * GM.current, where a flag of 1 turns the matching effect off.
 */
using UnityEngine;
using UnityEngine.UI;


public class QualContentUI : QualContentBase {

	public override void reLoad(QualitySetData qualitySetData){
		base.reLoad (qualitySetData);
		// Each flag is used directly as the toggle index: isSkill = 1 selects index 1 of
		// controllers[0] and sets showSkill to false. isUIAnimator has no toggle but still drives
		// showUIAnimator.
		controllers[0].reFresh(qualitySetData.isSkill,0);
		controllers[1].reFresh(qualitySetData.isAppearance,0);
		controllers[2].reFresh(qualitySetData.isLight,0);
		controllers[3].reFresh(qualitySetData.isSlowCamera,0);
		controllers[4].reFresh(qualitySetData.isCelebrateCamera,0);
		controllers[5].reFresh(qualitySetData.isYellowCard,0);

		// These checks only ever clear switches: a flag of 0 leaves the GM value as it was, and
		// only deFault sets them all back to true.
		if (qualitySetData.isSkill == 1) {
			GM.current.showSkill = false;
		}
		if (qualitySetData.isLight == 1) {
			GM.current.showLight = false;
		}
		if (qualitySetData.isAppearance == 1) {
			GM.current.showAppearence = false;
		}
		if (qualitySetData.isUIAnimator == 1) {
			GM.current.showUIAnimator = false;
		}
		if (qualitySetData.isSlowCamera == 1) {
			GM.current.showSlowCamera = false;
		}
		if (qualitySetData.isCelebrateCamera == 1) {
			GM.current.showCelebrateCamera = false;
		}
		if (qualitySetData.isYellowCard == 1) {
			GM.current.showYellowCard = false;
		}
	}

	public override void deFault(QualitySetData qualitySetData){
		controllers[0].reFresh(0,0);
		controllers[1].reFresh(0,0);
		controllers[2].reFresh(0,0);
		controllers[3].reFresh(0,0);
		controllers[4].reFresh(0,0);
		controllers[5].reFresh(0,0);

		qualitySetData.isSkill = 0;
		qualitySetData.isLight = 0;
		qualitySetData.isSlowCamera = 0;
		qualitySetData.isAppearance = 0;
		qualitySetData.isCelebrateCamera = 0;
		qualitySetData.isUIAnimator = 0;
		qualitySetData.isYellowCard = 0;

		GM.current.showUIAnimator = true;
		GM.current.showSkill = true;
		GM.current.showLight = true;
		GM.current.showAppearence = true;
		GM.current.showSlowCamera = true;
		GM.current.showCelebrateCamera = true;
		GM.current.showYellowCard = true;
	}
}
