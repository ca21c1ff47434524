/*
 * Shows the player's current energy against its current maximum. While energy is below that
 * maximum, it runs a once-per-second countdown to the club's stored recovery time. The display is
 * redrawn on enable and through ShowEnergy, and the sync action opens the energy exchange board.
 */
#region The underlying class library

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class PRIVORAEnergyController : PRIVORAMoneyController, IDFCEnergy
{
	#region Control point
	[SerializeField]
	protected Text timeText_;
    protected Coroutine timeCoroutine_;
	#endregion

	#region Life cycle
	void Start()
	{
		// 监听接口集
		btn_.onClick.AddListener(click);
	}
	#endregion

	#region Method

    public void ShowEnergy()
    {
        applayText();
    }

    protected override void OnEnable()
    {
        applayText();
    }

	protected override void applayText()
	{
		// 货币值
		text_.text = string.Format("<color={0}>{1}</color>/{2}",
                                   (DFCGM.current.PRIVORAPlayerClub.energy >=DFCGM.current.PRIVORAPlayerClub.fullEnergy ? "#00ff00" : "#ffffff") ,
		                           DFCGM.current.PRIVORAPlayerClub.energy,DFCGM.current.PRIVORAPlayerClub.curMaxEnergy);

        timeText_.text = "";
        // Stopping the previous countdown first keeps two coroutines from writing timeText_ at
        // once when applayText runs again.
        if (timeCoroutine_ != null)
            StopCoroutine(timeCoroutine_);
        // At or above curMaxEnergy no countdown starts, so the timer text stays empty.
        if(DFCGM.current.PRIVORAPlayerClub.energy < DFCGM.current.PRIVORAPlayerClub.curMaxEnergy)
            timeCoroutine_ = StartCoroutine(TimeCountDown(DFCGM.current.PRIVORAPlayerClub.energyTime));
	}

    private IEnumerator TimeCountDown(DateTime time)
    {
        // Remaining seconds are measured against the club's serverTime, not the local clock; a
        // recovery time at or before it clears the text at once.
        double temp = (time - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
        if (temp <= 0)
        {
            timeText_.text = "";
            yield break;
        }
        // The count drops by one each second without re-reading serverTime; e.g. 2.5 seconds left
        // shows 2.5, 1.5 and 0.5 before the text is cleared.
        while(temp > 0)
        {
            timeText_.text = string.Format(DFCI.UIlocalize("体力恢复：{0}"),PRIVORAMath.TimeSecondToMMSS((float)temp));
            yield return new WaitForSeconds(1);
            temp--;
        }
        timeText_.text = "";
    }
	#endregion

    #region Coroutine
    /// <summary>
    /// 同步面板当前数据
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator onSyncClick()
    {
        CMM.current.ui.showPRIVORAScale<PRIVORAEnergyExchangeBoard>("Prefabs/UI/Currency/");
        yield return new WaitForEndOfFrame();
    }

    #endregion
}
