/*
 * Applies stored quality and system settings to a settings panel and to the shared game state, or
 * resets them to their defaults. Both public methods take the same two data objects. reLoad reads
 * their 0/1 flags and pushes them into the toggle controllers, the DFCGM.current show flags and
 * the CMM.current audio sources. deFault writes 0 into the flags and turns the same features back
 * on. In the flags handled here, 0 means the feature is on and 1 means it is off.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class DFCUISetControler : MonoBehaviour {

	/// <summary>
	/// Slots are fixed by index: 0 skill, 1 appearance, 2 light, 3 slow camera, 4 celebrate camera,
	/// 5 yellow card, 6 background music, 7 sound effects, 8 weak guidance, 9 function weak
	/// guidance. Both methods index up to 9, so the array needs at least ten entries.
	/// </summary>
	[SerializeField]
	protected PRIVORAToggleController[] controllers;

	[SerializeField]
	protected InputField[] inputFields;

	/// <summary>
	/// Shows the panel and then syncs it from the data; the data objects are only read here, never
	/// written.
	/// </summary>
	public void reLoad(PRIVORAQualitySetData qualitySetData, PRIVORASysDiskData sysDiskData){
		gameObject.SetActive (true);

		// Each controller receives its stored flag unchanged, together with a second argument of
		// 0.
		controllers [0].reFresh (qualitySetData.isSkill, 0);
		controllers [1].reFresh (qualitySetData.isAppearance, 0);
		controllers [2].reFresh (qualitySetData.isLight, 0);
		controllers [3].reFresh (qualitySetData.isSlowCamera, 0);
		controllers [4].reFresh (qualitySetData.isCelebrateCamera, 0);
		controllers [5].reFresh (qualitySetData.isYellowCard, 0);
        controllers [8].reFresh (qualitySetData.isWeakGuidance, 0);
        controllers [9].reFresh (qualitySetData.isFunctionWeakGuidance, 0);

		// These checks only switch show flags off. A stored 0 leaves the matching DFCGM.current
		// flag at whatever value it already holds, so turning a feature back on happens in the
		// toggle handlers or in deFault. isUIAnimator is applied here although no controller slot
		// is refreshed for it.
		if (qualitySetData.isSkill == 1) {
			DFCGM.current.showSkill = false;
		}
		if (qualitySetData.isLight == 1) {
			DFCGM.current.showLight = false;
		}
		if (qualitySetData.isAppearance == 1) {
			DFCGM.current.showAppearence = false;
		}
		if (qualitySetData.isUIAnimator == 1) {
			DFCGM.current.showUIAnimator = false;
		}
		if (qualitySetData.isSlowCamera == 1) {
			DFCGM.current.showSlowCamera = false;
		}
		if (qualitySetData.isCelebrateCamera == 1) {
			DFCGM.current.showCelebrateCamera = false;
		}
		if (qualitySetData.isYellowCard == 1) {
			DFCGM.current.showYellowCard = false;
		}
        if (qualitySetData.isWeakGuidance == 1) {
            DFCGM.current.showWeakGuidance = false;
        }
        if (qualitySetData.isFunctionWeakGuidance == 1) {
            DFCGM.current.showFunctionWeakGuidance = false;
        }

        controllers [6].reFresh (sysDiskData.flagOfBackgroudMusic, 0);
		controllers [7].reFresh (sysDiskData.flagOfsoundEffect, 0);
		// Music follows its flag both ways. A flagOfBackgroudMusic of 0 enables backgroudMusic,
		// and any other value, such as 1, disables it.
		if (sysDiskData.flagOfBackgroudMusic == 0) { 
			CMM.current.backgroudMusic.enabled = true;
		} else {
			CMM.current.backgroudMusic.enabled = false;
		}
		// The single flagOfsoundEffect drives the whole group together: the effect sources, the
		// commentary and the baby source. This matches how PRIVORAToggleSelectEffect switches
		// them.
		if (sysDiskData.flagOfsoundEffect == 0) { 
			CMM.current.soundEffect.enabled = true;
			CMM.current.commentary.enabled = true;
			CMM.current.soundEffectBackup1.enabled = true;
			CMM.current.soundEffectBackup2.enabled = true;
			CMM.current.soundEffectBackup3.enabled = true;
			CMM.current.soundEffectBackup4.enabled = true;
			CMM.current.soundEffectBackup5.enabled = true;
			CMM.current.soundEffectBackup6.enabled = true;
			CMM.current.soundEffectBackup7.enabled = true;
			CMM.current.soundEffectBackup8.enabled = true;
			CMM.current.soundEffectBackup9.enabled = true;
			CMM.current.soundEffectBackup10.enabled = true;
			CMM.current.soundEffectBaby.enabled = true;
		} else {
			CMM.current.soundEffect.enabled = false;
			CMM.current.commentary.enabled = false;
			CMM.current.soundEffectBackup1.enabled = false;
			CMM.current.soundEffectBackup2.enabled = false;
			CMM.current.soundEffectBackup3.enabled = false;
			CMM.current.soundEffectBackup4.enabled = false;
			CMM.current.soundEffectBackup5.enabled = false;
			CMM.current.soundEffectBackup6.enabled = false;
			CMM.current.soundEffectBackup7.enabled = false;
			CMM.current.soundEffectBackup8.enabled = false;
			CMM.current.soundEffectBackup9.enabled = false;
			CMM.current.soundEffectBackup10.enabled = false;
			CMM.current.soundEffectBaby.enabled = false;
		}
	}


	/// <summary>
	/// Turns the panel's settings back on. It writes 0 into the passed data objects and enables the
	/// matching game and audio state; it does not show the panel.
	/// </summary>
	public void deFault(PRIVORAQualitySetData qualitySetData, PRIVORASysDiskData sysDiskData){

		// Controllers get 0, the on value, before the data fields are cleared to match.
		controllers [0].reFresh (0, 0);
		controllers [1].reFresh (0, 0);
		controllers [2].reFresh (0, 0);
		controllers [3].reFresh (0, 0);
		controllers [4].reFresh (0, 0);
		controllers [5].reFresh (0, 0);
        controllers [8].reFresh (0, 0);
        controllers [9].reFresh (0, 0);
        
		qualitySetData.isSkill = 0;
		qualitySetData.isLight = 0;
		qualitySetData.isSlowCamera = 0;
		qualitySetData.isAppearance = 0;
		qualitySetData.isCelebrateCamera = 0;
		qualitySetData.isUIAnimator = 0;
		qualitySetData.isYellowCard = 0;
        qualitySetData.isWeakGuidance = 0;
        qualitySetData.isFunctionWeakGuidance = 0;

        // These are set true directly, mirroring the 0 just written into qualitySetData.
        DFCGM.current.showUIAnimator = true;
		DFCGM.current.showSkill = true;
		DFCGM.current.showAppearence = true;
		DFCGM.current.showSlowCamera = true;
		DFCGM.current.showCelebrateCamera = true;
		DFCGM.current.showYellowCard = true;
        DFCGM.current.showWeakGuidance = true;
        DFCGM.current.showFunctionWeakGuidance = true;

        CMM.current.commentary.playOnAwake = false;

		CMM.current.playSoundEffect ("Audio/hitButton");

		controllers [6].reFresh (0, 0);
		controllers [7].reFresh (0, 0);
		CMM.current.soundEffect.enabled = true;
		CMM.current.commentary.enabled = true;
		CMM.current.soundEffectBackup1.enabled = true;
		CMM.current.soundEffectBackup2.enabled = true;
		CMM.current.soundEffectBackup3.enabled = true;
		CMM.current.soundEffectBackup4.enabled = true;
		CMM.current.soundEffectBackup5.enabled = true;
		CMM.current.soundEffectBackup6.enabled = true;
		CMM.current.soundEffectBackup7.enabled = true;
		CMM.current.soundEffectBackup8.enabled = true;
		CMM.current.soundEffectBackup9.enabled = true;
		CMM.current.soundEffectBackup10.enabled = true;
		CMM.current.soundEffectBaby.enabled = true;
		// flagOfsoundEffect is the one flag reLoad reads to restore the whole effect group.
		sysDiskData.flagOfsoundEffect = 0;
		sysDiskData.flagOfcommentary = 0;
		sysDiskData.flagOfsoundEffectBackup1 = 0;
		sysDiskData.flagOfsoundEffectBackup2 = 0;
		sysDiskData.flagOfsoundEffectBackup3 = 0;
		sysDiskData.flagOfsoundEffectBackup4 = 0;
		sysDiskData.flagOfsoundEffectBackup5 = 0;
		sysDiskData.flagOfsoundEffectBaby = 0;
		CMM.current.backgroudMusic.enabled = true;
		sysDiskData.flagOfBackgroudMusic = 0;

        // With the guidance flags back on, these two push events let listeners react to the
        // restored state.
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("checkSayHello");
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("checkFunctionWeakGuidance");
    }

}
