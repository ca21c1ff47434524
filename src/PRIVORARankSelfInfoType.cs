/*
 * Shows the player's own entry on a rank board. loadData resets the effects, the goal panel and
 * the cup text, then runs the base load. It then switches on the rank type. Strength, star and
 * collection types show the description and highest value, and strength types also compare the old
 * rank. The real-time arena cup type shows win, lose and draw counts and goals in place of these.
 * Each listed type except the last group attaches the lineup handler.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// 我的排行榜的样式类型
/// </summary>
public class PRIVORARankSelfInfoType : PRIVORARankItem
{
    [SerializeField] protected Text describeText_;
    [SerializeField] protected Text highestText_;
    [SerializeField] protected RectTransform goodEffect_;
    [SerializeField] protected RectTransform badEffect_;
    [SerializeField] protected Text oldRankNumberText_;
    [SerializeField] protected Text winGoalText_;
    [SerializeField] protected Text loseGoalText_;
    [SerializeField] protected Text winTimesText_;
    [SerializeField] protected Text loseTimesText_;
    [SerializeField] protected Text drawTimesText_;
    [SerializeField] protected Button button_;

    /// <summary>
    /// Kept so the showType helpers can read the current entry without parameters.
    /// </summary>
    private PRIVORARankData rankSelfData_;

    public override void loadData( PRIVORARankData rankSelfData)
    {
        rankSelfData_ = rankSelfData;
        // These resets run before each load, so a reused item never keeps panels from a previous
        // rank type.
        goodEffect_.gameObject.SetActive(false);
        badEffect_.gameObject.SetActive(false);
        winGoalText_.transform.parent.gameObject.SetActive(false);
        cupNumberText_.gameObject.SetActive(false);
        button_.onClick.RemoveListener(showLineupClick);

        // The base load runs after the resets, so whatever it turns on is not hidden again by
        // them.
        base.loadData(rankSelfData);

        // para1 fills the highest text for every type, but showType2Value hides that text.
        highestText_.text = rankSelfData.para1.ToString();

        // Types not named in the switch only get the resets, the base load and the highest text.
        switch ( (PRIVORARankType)(rankSelfData.rankType) )
        {
            case PRIVORARankType.PRIVORARankStrengthStart:
                describeText_.text = "阵容实力：";
                showType1Value();
                // The listener is removed at the start of every load, so one tap starts the
                // request once.
                button_.onClick.AddListener(showLineupClick);
                break;

            case PRIVORARankType.PRIVORARankStrengthAll:
                describeText_.text = "全员战斗力：";
                showType1Value();
                button_.onClick.AddListener(showLineupClick);
                break;

            case PRIVORARankType.PRIVORARankStrengthStar:
                describeText_.text = "球员总星级：";
                showType1_1Value();
                button_.onClick.AddListener(showLineupClick);
                break;
            case PRIVORARankType.PRIVORARankCarrerStar:
                describeText_.text = "生涯赛总星级：";
                showType1_1Value();
                button_.onClick.AddListener(showLineupClick);
                break;
            case PRIVORARankType.PRIVORARankCarrerEliteStar:
                describeText_.text = "精英生涯赛总星级：";
                showType1_1Value();
                button_.onClick.AddListener(showLineupClick);
                break;
            case PRIVORARankType.PRIVORARankCollectBadge:
                describeText_.text = "队徽总数：";
                showType1_1Value();
                button_.onClick.AddListener(showLineupClick);
                break;
            case PRIVORARankType.PRIVORARankCollectCloth:
                describeText_.text = "球衣总数：";
                showType1_1Value();
                button_.onClick.AddListener(showLineupClick);
                break;
                
            case PRIVORARankType.PRIVORARankArenaCupRealTime:
                showType2Value();
                button_.onClick.AddListener(showLineupClick);
                break;

            // These types show no extra panels and attach no listener.
            case PRIVORARankType.PRIVORARankArena:
            case PRIVORARankType.PRIVORARankArenaCupLastTime:
            case PRIVORARankType.PRIVORARankArenaBigWinNow:
            case PRIVORARankType.PRIVORARankArenaShootNow:
            case PRIVORARankType.PRIVORARankArenaAssistNow:
            case PRIVORARankType.PRIVORARankCarrer:
            case PRIVORARankType.PRIVORARankTopic:
            case PRIVORARankType.PRIVORARankTopicActive:
            case PRIVORARankType.PRIVORARankCollect:
            case PRIVORARankType.PRIVORARankCollectBoarder:
            case PRIVORARankType.PRIVORARankSociety:
            case PRIVORARankType.PRIVORARankSocietyActive:
                break;
        }
    }


    private void showType1Value()
    {
        highestText_.gameObject.SetActive(true);
        describeText_.gameObject.SetActive(true);

        // The effects compare rank with oldRankValue. For example, rank 8 against old 5 shows
        // goodEffect_, rank 3 against old 5 shows badEffect_, and equal values leave both hidden
        // from the reset.
        if ( rankSelfData_.rank > rankSelfData_.oldRankValue )
        {
            goodEffect_.gameObject.SetActive(true);
        }
        else if ( rankSelfData_.rank < rankSelfData_.oldRankValue )
        {
            badEffect_.gameObject.SetActive(true);
        }
    }


    private void showType2Value()
    {
        // The effects and old-rank text are hidden again here, and the goal panel replaces the
        // description and highest texts.
        goodEffect_.gameObject.SetActive(false);
        badEffect_.gameObject.SetActive(false);
        oldRankNumberText_.gameObject.SetActive( false );
        winGoalText_.transform.parent.gameObject.SetActive(true);
        describeText_.gameObject.SetActive(false);
        cupNumberText_.gameObject.SetActive(true);
        highestText_.gameObject.SetActive(false);

        // para1 to para3 hold win, lose and draw counts, and para4 and para5 hold goals won and
        // lost.
        winGoalText_.text = rankSelfData_.para4.ToString();
        loseGoalText_.text = rankSelfData_.para5.ToString();
        winTimesText_.text = rankSelfData_.para1.ToString();
        loseTimesText_.text = rankSelfData_.para2.ToString();
        drawTimesText_.text = rankSelfData_.para3.ToString();
    }


    /// <summary>
    /// Same as showType1Value without the rank-change effects.
    /// </summary>
    private  void  showType1_1Value()
    {
        highestText_.gameObject.SetActive(true);
        describeText_.gameObject.SetActive(true);
    }


    /// <summary>
    /// The handler is empty, so taps on button_ have no effect.
    /// </summary>
    private void showLineupClick()
    {

    }
}
