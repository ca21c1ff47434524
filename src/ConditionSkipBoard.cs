/*
 * Shows the panel for skipping one career or elite career match by overpowering it. loadData
 * compares the club's lineup strength with the match's strength to pick one of two panels and
 * light the star tier reached, then sets the cost line. The match and its type are kept in fields
 * so the up panel's confirm path can check energy, ask the server through ConditionSkipWrapper,
 * hand the result to ConditionSkipRewardBoard through GM's delivery slot and destroy this board.
 * loadData must run before that confirm button is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConditionSkipBoard : MonoBehaviour
{
    // 下边板
    [SerializeField]
    protected RectTransform downBoard_;
    // 上边板
    [SerializeField]
    protected RectTransform upBoard_;
    [SerializeField]
    protected Text upBoardInfoText_;
    [SerializeField]
    protected Button downBoardConfirmButton_;
    [SerializeField]
    protected Button upBoardConfirmButton_;
    [SerializeField]
    protected Button upBoardCancelButton_;
    [SerializeField]
    protected Text starText1_;
    [SerializeField]
    protected Text starText2_;
    [SerializeField]
    protected Text starText3_;
    [SerializeField]
    protected Image starImage1_;
    [SerializeField]
    protected Image starImage2_;
    [SerializeField]
    protected Image starImage3_;

    /// <summary>
    /// Multipliers on the match strength for the one, two and three star tiers: the club must
    /// exceed 1.3, 1.7 or 2 times it, that is 30%, 70% or 100% more.
    /// </summary>
    private float f_30percentvalue = 1.3f;
    private float f_70percentvalue = 1.7f;
    private float f_100percentvalue = 2f;

    /// <summary>
    /// Only the field for the loadData overload used is set; matchType_ decides which one the
    /// confirm path reads, so the type passed in must match the data passed.
    /// </summary>
    private CareerSmall careerSmall_;
    private EliteCareerSmall eliteCareerSmall_;
    private MatchType matchType_;

    // Use this for initialization
    void Start()
    {
        // Listeners are added once here; the down panel's confirm and the cancel button only close
        // the board.
        downBoardConfirmButton_.onClick.AddListener(downBoardConfirmButton_click);
        upBoardConfirmButton_.onClick.AddListener(upBoardConfirmButton_click);
        upBoardCancelButton_.onClick.AddListener(upBoardCancelButton_click);
    }

    public void loadData(CareerSmall careerSmall, MatchType matchType)
    {
        careerSmall_ = careerSmall;
        matchType_ = matchType;

        // With match strength 100 the tiers are 130, 170 and 200. A club strength of 180 passes
        // the first two checks, so the second block rewrites the rows and tier two ends white with
        // red text, while the third check fails.
        float strengthNumber = careerSmall.strength * f_30percentvalue;
        int clubStrengthNumber = GM.current.playerClub.getLineupCardsAbillity(0);

        // A club strength not above 1.3 times the match strength shows the down panel instead.
        if (strengthNumber < clubStrengthNumber)
        {
            downBoard_.gameObject.SetActive(false);
            upBoard_.gameObject.SetActive(true);

            starText1_.text = "综合实力大于关卡综合实力30%可获得<color=red>一星</color>。";
            starText1_.color = Color.white;
            starImage1_.color = Color.white;
            starText2_.text = "综合实力大于关卡综合实力70%可获得二星。";
            starText2_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
            starImage2_.color = Color.black;
            starText3_.text = "综合实力大于关卡综合实力100%可获得三星。";
            starText3_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
            starImage3_.color = Color.black;

            // Each higher tier check rewrites all three rows, so the highest tier passed decides
            // which row is white; the other rows are grey with black icons.
            if ((float)(careerSmall.strength * f_70percentvalue) < clubStrengthNumber)
            {
                starText1_.text = "综合实力大于关卡综合实力30%可获得一星。";
                starText1_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
                starImage1_.color = Color.black;
                starText2_.text = "综合实力大于关卡综合实力70%可获得<color=red>二星</color>。";
                starText2_.color = Color.white;
                starImage2_.color = Color.white;
                starText3_.text = "综合实力大于关卡综合实力100%可获得三星。";
                starText3_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
                starImage3_.color = Color.black;
            }

            if ((float)(careerSmall.strength * f_100percentvalue) < clubStrengthNumber)
            {
                starText1_.text = "综合实力大于关卡综合实力30%可获得一星。";
                starText1_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
                starImage1_.color = Color.black;
                starText2_.text = "综合实力大于关卡综合实力70%可获得二星。";
                starText2_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
                starImage2_.color = Color.black;
                starText3_.text = "综合实力大于关卡综合实力100%可获得<color=red>三星</color>。";
                starText3_.color = Color.white;
                starImage3_.color = Color.white;
            }
        }
        else
        {
            // Too weak for even one star: only the down panel is shown, and the star rows keep
            // whatever text they had before.
            downBoard_.gameObject.SetActive(true);
            upBoard_.gameObject.SetActive(false);
        }

        // The cost line is set even when the down panel is shown, and is left unchanged for a
        // match already at three stars. Otherwise it asks for 1 sweep ticket when the club holds
        // any, else 500 gold.
        if (careerSmall.getStars() != 3)
        {
            if (GM.current.playerClub.mopupItemCount() <= 0)
                upBoardInfoText_.text = "扫荡卷不足，进行碾压需花费<color=red>500</color>金币。是否继续？";
            else
                upBoardInfoText_.text = "进行碾压需花费<color=red>1</color>扫荡卷。是否继续？";
        }
    }

    /// <summary>
    /// Same flow as the career overload, but for an elite match, storing eliteCareerSmall_ instead.
    /// </summary>
    public void loadData(EliteCareerSmall eliteCareerSmall, MatchType matchType)
    {
        eliteCareerSmall_ = eliteCareerSmall;
        matchType_ = matchType;

        float strengthNumber = (float)(eliteCareerSmall.strength * f_30percentvalue);
        int clubStrengthNumber = GM.current.playerClub.getLineupCardsAbillity(0);

        if (strengthNumber < clubStrengthNumber)
        {
            downBoard_.gameObject.SetActive(false);
            upBoard_.gameObject.SetActive(true);

            starText1_.text = "综合实力大于关卡综合实力30%可获得<color=red>一星</color>。";
            starText1_.color = Color.white;
            starImage1_.color = Color.white;
            starText2_.text = "综合实力大于关卡综合实力70%可获得二星。";
            starText2_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
            starImage2_.color = Color.black;
            starText3_.text = "综合实力大于关卡综合实力100%可获得三星。";
            starText3_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
            starImage3_.color = Color.black;

            if ((float)(eliteCareerSmall.strength * f_70percentvalue) < clubStrengthNumber)
            {
                starText1_.text = "综合实力大于关卡综合实力30%可获得一星。";
                starText1_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
                starImage1_.color = Color.black;
                starText2_.text = "综合实力大于关卡综合实力70%可获得<color=red>二星</color>。";
                starText2_.color = Color.white;
                starImage2_.color = Color.white;
                starText3_.text = "综合实力大于关卡综合实力100%可获得三星。";
                starText3_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
                starImage3_.color = Color.black;
            }

            if ((float)(eliteCareerSmall.strength * f_100percentvalue) < clubStrengthNumber)
            {
                starText1_.text = "综合实力大于关卡综合实力30%可获得一星。";
                starText1_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
                starImage1_.color = Color.black;
                starText2_.text = "综合实力大于关卡综合实力70%可获得二星。";
                starText2_.color = new Color(184.0f / 255.0f, 179.0f / 255.0f, 176.0f / 255.0f);
                starImage2_.color = Color.black;
                starText3_.text = "综合实力大于关卡综合实力100%可获得<color=red>三星</color>。";
                starText3_.color = Color.white;
                starImage3_.color = Color.white;
            }
        }
        else
        {
            downBoard_.gameObject.SetActive(true);
            upBoard_.gameObject.SetActive(false);
        }

        if (eliteCareerSmall.getStars() != 3)
        {
            if (GM.current.playerClub.mopupItemCount() <= 0)
                upBoardInfoText_.text = "扫荡卷不足，进行碾压需花费<color=red>500</color>金币。是否继续？";
            else
                upBoardInfoText_.text = "进行碾压需花费<color=red>1</color>扫荡卷。是否继续？";
        }
    }

    void realLoadData()
    {
    }

    void downBoardConfirmButton_click()
    {
        UIExtend.CCClose(this.transform, true);
    }

    /// <summary>
    /// Checks energy for the stored match before any server call. When energy is short, it opens
    /// EnergyExchangeBoard, plays a warning and leaves this board open.
    /// </summary>
    void upBoardConfirmButton_click()
    {
        //检查体力是否足够
        if ((matchType_ == MatchType.EliteCarrer && GM.current.playerClub.energy < eliteCareerSmall_.consumeEnergy) ||
            (matchType_ == MatchType.Carrer && GM.current.playerClub.energy < careerSmall_.consumeEnergy))
        {
            //提示体力不足
            //弹出购买体力界面
            CMM.current.ui.show<EnergyExchangeBoard>();
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        // The server call runs in a coroutine so the board can wait for the reply.
        StartCoroutine(IEupBoardConfirmButton());
    }

    /// <summary>
    /// Sends the skip request for the stored match and, on success, opens the reward board and
    /// destroys this one.
    /// </summary>
    IEnumerator IEupBoardConfirmButton()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        int consumeEnergy = 0;

        var wrapper = new ConditionSkipWrapper();

        if (matchType_ == MatchType.Carrer)
        {
            // The lock is set only when the match id does not exceed the club's career progress
            // value.
            if (careerSmall_.id <= GM.current.playerClub.career)
                GM.current.playerClub.lockCareerSmall = careerSmall_;

            wrapper.matchType = matchType_;
            wrapper.matchSmallId = careerSmall_.id;
            // Waits for the server reply; on a server error the coroutine stops here, nothing is
            // delivered and this board stays open.
            yield return StartCoroutine(wrapper.sync());

            if (wrapper.hasServerError) yield break;

            // The energy cost is passed to the reward board, which subtracts it from the club's
            // energy for its level-up display.
            consumeEnergy = careerSmall_.consumeEnergy;

            // The guide task is sent only for the first career match.
            if (careerSmall_.id == 1)
                GM.current.SendGuideTaskId("世巡赛碾压_1");
        }
        else if (matchType_ == MatchType.EliteCarrer)
        {
            if (eliteCareerSmall_.id <= GM.current.playerClub.eliteCareer)
                GM.current.playerClub.lockEliteCareerSmall = eliteCareerSmall_;

            wrapper.matchType = matchType_;
            wrapper.matchSmallId = eliteCareerSmall_.id;
            yield return StartCoroutine(wrapper.sync());

            if (wrapper.hasServerError) yield break;

            consumeEnergy = eliteCareerSmall_.consumeEnergy;
        }

        // The wrapper is parked in GM's delivery slot; ConditionSkipRewardBoard.loadData fetches
        // it with getDelivery and then clears the slot.
        GM.current.setDelivery(wrapper);

        var reward = CMM.current.ui.show<ConditionSkipRewardBoard>();
        reward.loadData(consumeEnergy);

        // Waiting to the end of the frame lets the reward board be set up before this board is
        // destroyed immediately.
        yield return new WaitForEndOfFrame();

        DestroyImmediate(gameObject);
    }

    void upBoardCancelButton_click()
    {
        UIExtend.CCClose(this.transform, true);
    }
}
