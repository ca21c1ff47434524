/*
 * Defines server request wrappers and two info panels. Each wrapper sets a route in its
 * constructor and marks fields as request or response, and its syncToMemory override writes
 * results into DFCGM.current.PRIVORAPlayerClub. The match attributes board fills one text per stat
 * row from training card values plus summed society buff values, looked up by the row object's
 * name. The money rule board, on Start, shows base match money, the current win or loss streak
 * reward, the interest rate reached by the club's match currency, and a rule memo.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 阵型属性
 */
public class PRIVORAGetFormationBuffsWrapper:PRIVORASyncToMemoryObject{
	/// <summary>
	/// matchType is sent with the request, while the two response arrays are read back after the
	/// call.
	/// </summary>
	[PRIVORAAsyncRequest]
	public PRIVORAGameMatchType matchType;
	
    [PRIVORAAsyncResponse]
    public PRIVORAFormationBuff[] formationBuffs;

    [PRIVORAAsyncResponse]
    public PRIVORAFormationCost[] formationArray;

	public PRIVORAGetFormationBuffsWrapper(){
		route = "game.matchHandler.getFormationBuffs";
	}

	public override void syncToMemory ()
	{
        base.syncToMemory();
		// Each array is copied only when non-null, so a response that leaves one out keeps the
		// club's existing value.
		if (formationBuffs != null) {
			DFCGM.current.PRIVORAPlayerClub.formationBuffs = formationBuffs;
		}
        if ( formationArray != null )
        {
            DFCGM.current.PRIVORAPlayerClub.formationArray = formationArray;
        }
	}
}

public class PRIVORABuyFormationBuffWrapper: PRIVORASyncToMemoryObject{
	[PRIVORAAsyncRequest]
	public PRIVORAGameMatchType matchType;
	
	[PRIVORAAsyncResponse]
	public PRIVORAFormationBuff[] formationBuffs;

    /// <summary>
    /// Identifies which formation buff to buy; the updated buff list returned replaces the club's
    /// list in syncToMemory.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int formationBuffId;

	public PRIVORABuyFormationBuffWrapper(){
		route = "game.matchHandler.buyFormationBuff";
	}

	public override void syncToMemory ()
	{
        base.syncToMemory ();
		if (formationBuffs != null) {
			DFCGM.current.PRIVORAPlayerClub.formationBuffs = formationBuffs;
		}
	}
}

public class PRIVORACardSaveNewToOldWrapper:PRIVORASyncToMemoryObject{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;

    public PRIVORACardSaveNewToOldWrapper()
    {
        route = "game.cardHandler.saveNewToOld";
    }

    /// <summary>
    /// Reads no response fields and clears isNew on every card the club already holds.
    /// </summary>
    public override void syncToMemory()
    {
        foreach (PRIVORACard card in DFCGM.current.PRIVORAPlayerClub.cards)
        {
            card.isNew = 0;
        }
    }
}

public class PRIVORASetLineupNewTacticsAttackIdWrapper:PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public PRIVORAGameMatchType matchType;

	[PRIVORAAsyncRequest]
	public int isTeamMateLineup;

	[PRIVORAAsyncRequest]
	public PRIVORATacticsAttackType attackId;
    /// <summary>
    /// The defense choice is sent with the attack choice under the same route.
    /// </summary>
    [PRIVORAAsyncRequest]
    public PRIVORATacticsDefenseType defendId;

	public PRIVORASetLineupNewTacticsAttackIdWrapper(){
		route = "game.matchHandler.setLineupNewTacticsId";
	}
}
public class PRIVORAMatchAttrsBorad : MonoBehaviour
{
    [SerializeField]
    protected Transform dataTrans_;

    [SerializeField]
    protected Button closeButton_;

    [SerializeField]
    protected Text[] xunLianKas_; 

    void Start()
    {
        closeButton_.onClick.AddListener(closeButton_click);
    }

    public void loadData(PRIVORARandomAttrs privoRaRandomAttrs, PRIVORASocietyBuff[] societyBuffs)
    {
        // Each child of dataTrans_ is one stat row; its GameObject name is the attribute key for
        // both lookups, and its first child holds the value Text.
        for (int i = 0; i < dataTrans_.childCount; ++i)
        {
            Text value=dataTrans_.GetChild(i).GetChild(0).GetComponent<Text>();
            float randomValue = 0;
            if (privoRaRandomAttrs != null)
            {
                randomValue = privoRaRandomAttrs.getValue<float>(value.transform.parent.gameObject.name);
            }
            float societyValue = 0;
            if (societyBuffs != null && societyBuffs.Length > 0 )
            {
                for (int j = 0, jend=societyBuffs.Length; j < jend; ++j)
                {
                    // Entries with buffId zero or below are skipped, so they create no property
                    // entity and add nothing.
                    if (societyBuffs[j].buffId > 0)
                    {
                        PRIVORASocietyProperty societyProperty = PRIVORAEntityFactory.create<PRIVORASocietyProperty>(societyBuffs[j].buffId);
                        societyValue +=  societyProperty.getValue<float>(value.transform.parent.gameObject.name);
                    }
                }
            }
            // Picks the label by which sources are positive, e.g. random 5 and society 0 gives the
            // yellow training card text with 5; when neither is positive the plain "+{0}%" text is
            // shown.
            if (randomValue > 0 && societyValue > 0)
            {
                value.text = string.Format(DFCI.MatchCodelocalize("<color=yellow>特训卡+{0}%，公会+{1}%</color>"), randomValue,societyValue);
            }
            else if (randomValue > 0)
            {
                value.text = string.Format(DFCI.MatchCodelocalize("<color=yellow>特训卡+{0}%</color>"), randomValue);
            }else if(societyValue > 0){
                value.text = string.Format(DFCI.MatchCodelocalize("<color=yellow>公会+{0}%</color>"), societyValue);
            }
            else
            {
                value.text = string.Format("+{0}%", randomValue);
            }

        }


        if (privoRaRandomAttrs != null && privoRaRandomAttrs.positionPropIds != null && privoRaRandomAttrs.positionPropIds.Length > 0)
        {
            for (int i = 0; i < privoRaRandomAttrs.positionPropIds.Length; ++i)
            {
                PRIVORACardPositionProperty pp = PRIVORAEntityFactory.create<PRIVORACardPositionProperty>(privoRaRandomAttrs.positionPropIds[i]);
                // The n-th position property id fills the n-th xunLianKas_ text; ids past the
                // array's length are ignored.
                if (pp != null && xunLianKas_.Length > i)
                {
                    xunLianKas_[i].text = string.Format("{0}(训练卡)",pp.meno);
                }
            }
        }

    }

    void closeButton_click()
    {
        this.transform.CCClose(true);
    }
}
/**
 * 连胜连败、利息规则
 * */
public class PRIVORAMoneyRewardRuleBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text baseText_;

    [SerializeField]
    protected Text continueText_;

    [SerializeField]
    protected Text interestText_;

    [SerializeField]
    protected Text contentText_;

    void Start()
    {
        baseText_.text = "回合基础战术币：" + DFCGM.current.PRIVORAPlayerClub.changeBaseMatchMoney;
        if(DFCGM.current.PRIVORAPlayerClub.continueWin > 0)
        {
            // The reward entity is looked up with id streak + 1, e.g. continueWin 2 reads entity
            // 3, while the label still shows 2.
            PRIVORAContinueWinReward cwReward = PRIVORAEntityFactory.create<PRIVORAContinueWinReward>(DFCGM.current.PRIVORAPlayerClub.continueWin + 1);
            if(cwReward != null)
            {
                continueText_.text = string.Format("连胜{0}：{1}", DFCGM.current.PRIVORAPlayerClub.continueWin, cwReward.money);
            }
        }
        else if(DFCGM.current.PRIVORAPlayerClub.continueLost > 0)
        {
            PRIVORAContinueLostReward clReward = PRIVORAEntityFactory.create<PRIVORAContinueLostReward>(DFCGM.current.PRIVORAPlayerClub.continueLost + 1);
            if(clReward != null)
            {
                continueText_.text = string.Format( "连败{0}：{1}", DFCGM.current.PRIVORAPlayerClub.continueLost, clReward.money);
            }
        }
        else
        {
            // With no win or loss streak, the streak line is hidden instead of showing a value.
            continueText_.gameObject.SetActive(false);
        }
        PRIVORAInterestReward[] interestRewards = PRIVORAEntityFactory.createBySource< PRIVORAInterestReward>();
        int interestRate = 0;
        // The loop stops at the first entry whose money exceeds myMatchCurrency and keeps the last
        // interest before it. With entries ordered by money 10, 20, 30 and a currency of 25, the
        // rate comes from the 20 entry.
        for(int i = 0, iend = interestRewards.Length; i < iend; ++i)
        {
            if(interestRewards[i].money > DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
            {
                break;
            }
            interestRate = interestRewards[i].interest;
        }
        // A rate of zero, for example when the first threshold is already above the currency,
        // hides the interest line.
        if(interestRate > 0)
        {
            interestText_.text = string.Format( "战术币利息：{0}",interestRate);
        }
        else
        {
            interestText_.gameObject.SetActive(false);
        }
        PRIVORARuleMemo ruleMemo = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1113);
        contentText_.text = ruleMemo.memo;
    }
}
