/*
 * Drives the all-activities entry button. Its red dot and guide effect are hidden on enable, and
 * Update switches them on when any CCGlobalVariable notify flag is set or guide step 574 is
 * pending while 577 is not. A click in that guide state first submits guide 577 to the server. The
 * click then opens AllActivityBoard only if guide 204 is still needed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnAllActivity : CCButtonClickBehaviour
{
    [SerializeField]
    private Image redImage;
    [SerializeField]
    private GameObject GuideFx; // 活动引导特效

    public void OnEnable()
    {
        redImage.gameObject.SetActive(false);
        GuideFx.gameObject.SetActive(false);
    }

    void Update()
    {
        // Update only ever turns the red dot on; it is hidden again only by the next OnEnable.
        if (CCGlobalVariable.notifySign || CCGlobalVariable.notifyDayReward ||
            CCGlobalVariable.notifyFirstRecharge || CCGlobalVariable.notifyEveryDayRecharge ||
            CCGlobalVariable.notifySevenDayRecharge || CCGlobalVariable.notifyTotalRecharge ||
            CCGlobalVariable.notifyAccumulatedCost || CCGlobalVariable.notifyOutCard ||
            CCGlobalVariable.notifyAccumulatedStrength || CCGlobalVariable.notifyAccumulatedLevelUp ||
            CCGlobalVariable.notifyAccumulatedLevelDiamond || CCGlobalVariable.notifyLevelRankReword ||
            CCGlobalVariable.notifyStrengthRankReword || CCGlobalVariable.notifyLeagueMatchReward ||
            CCGlobalVariable.notifyDoubleDrop || CCGlobalVariable.notifyBuySoulStoneBox ||
            CCGlobalVariable.notifyDrawCardDiscount || CCGlobalVariable.notifyItemExchange || CCGlobalVariable.notifyLoginAward ||
            CCGlobalVariable.notifyGoldenPig || CCGlobalVariable.notifySpringChangeDress || CCGlobalVariable.notifyFirstRecharge648 ||
            CCGlobalVariable.notifyLevelRecharge || CCGlobalVariable.notifynotifyShopDiscounted)
        {
            redImage.gameObject.SetActive(true);
        }

        // The same guide condition is checked again on click, where it triggers the server update
        // for 577.
        if (GM.current.playerClub.needGuide(574) && !GM.current.playerClub.needGuide(577))
        {
            GuideFx.gameObject.SetActive(true);
        }
    }

    protected override IEnumerator SyncClick()
    {
        if (GM.current.playerClub.needGuide(574) && !GM.current.playerClub.needGuide(577))
        {
            var guide = new GFDataCenter.GuideNotForceWrapper();
            guide.guideIds = "577";
            yield return StartCoroutine(guide.sync());
            // On a server error the click ends here and the board is not opened.
            if (guide.hasServerError)
                yield break;

            guide.syncToMemory();
            guide = null;
        }
        // needGuide(204) returning false ends the click without showing the board.
        if (!GM.current.playerClub.needGuide(204))
        {
            yield break;
        }
        CMM.current.ui.showScale<AllActivityBoard>();
        yield return new WaitForEndOfFrame();
    }
}
