/*
 * Shows the growth fund activity (id 10). Each enable fetches its data, shows the period or hides
 * it, rebuilds one item per step, and shows the buy button only while the fund is not bought.
 * Buying asks for confirmation first. buySync then posts the purchase and calls onload, so the
 * refetched data hides the buy button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORAGrowUpAwardBoard : MonoBehaviour {
	[SerializeField]
	protected RectTransform content_;
	[SerializeField]
	protected Button ruleBtn_;
	[SerializeField]
	protected Button buyBtn_;
	[SerializeField]
	protected Text monoText_;

    /// <summary>
    /// Holds the server's accumulatedMoney. Only 0 is treated as not bought, and any other value as
    /// bought.
    /// </summary>
    private int isGetGrowUpAward; //0没买

    void Start ()
    {
        this.buyBtn_.onClick.AddListener (buyClick);
	}
	
	void OnEnable ()
    {
        onload();
    }

    public void onload()
    {
        StartCoroutine(received());
    }

    IEnumerator received()
    {
		PRIVORALevelDiamondForAccumulatedWrapper sGFAW = new PRIVORALevelDiamondForAccumulatedWrapper();
		sGFAW.activityId = 10;
		yield return this.StartCoroutine(sGFAW.sync());
		if (sGFAW.hasServerError)
			yield break;

		sGFAW.syncToMemory();
        this.isGetGrowUpAward = sGFAW.accumulatedMoney;
		// endTimeType 1 hides the period text. Any other value shows start and end joined by the
		// separator.
		if (sGFAW.endTimeType == 1)
            this.monoText_.gameObject.SetActive (false);
        else
            this.monoText_.text = sGFAW.startTime + " 至 " + sGFAW.endTime;

        // Old items are removed first, so repeated onload calls do not stack duplicate steps.
        content_.PRIVORARemoveAllChildren();
        for (int i = 0; i < sGFAW.steps.Length; i++)
		{
            PRIVORAGrowUpAwardItem item = CMM.current.ui.show<PRIVORAGrowUpAwardItem>("Prefabs/UI/Active/", this.content_);
            // Each item gets its step data and its position index.
            item.loadData(sGFAW.steps[i], i);
		}

        this.buyBtn_.gameObject.SetActive(this.isGetGrowUpAward == 0);
    }

    void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opens the rule board for the level-up award type with a localized title.
        PRIVORARuleBoard rule = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        rule.load(PRIVORARuleType.LevelUpAward);
        rule.setTitleText(DFCI.DFClocalize("活动说明"));
    }

    void buyClick()
    {
        if (this.isGetGrowUpAward == 0)
        { //未购买
            // Nothing is bought here. The purchase runs only when the dialog's OnConfirm callback
            // fires.
            PRIVORAConfirmBoard confirm = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format (DFCI.DFClocalize("你要花费1000钻石购买成长基金吗?")), "");
            confirm.OnConfirm = () => {
                StartCoroutine(buySync());
            };
        }
        else
        { //已购买
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已购买成长基金"), 1.5f);            
        }
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    IEnumerator buySync()
    {
        PRIVORABuyLevelDiamondAccumulatedWrapper bay = new PRIVORABuyLevelDiamondAccumulatedWrapper();
        bay.activityId = 10;
        yield return this.StartCoroutine(bay.sync());
		// On a server error the coroutine ends with no message and no refresh.
		if (bay.hasServerError)
			yield break;

		bay.syncToMemory();
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已成功购买成长基金"),1.5f);

        onload();
    }
}
