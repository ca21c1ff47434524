/*
 * Maps the appearance toggle: when changed is true, appearance shows and isAppearance stores 0;
 * otherwise it hides and stores 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;
using UnityEngine.EventSystems;


public class PRIVORAToggleSelectAppearence : PRIVORAToggleSelectBase
{
	protected override void doSomething(PRIVORASetBoard setBoard,PRIVORAQualitySetData qualitySetData, bool changed)
	{
		if (changed) {
			DFCGM.current.showAppearence = true;
			qualitySetData.isAppearance = 0;
		}else {
			DFCGM.current.showAppearence = false;
			qualitySetData.isAppearance = 1;
		}
	}
}
