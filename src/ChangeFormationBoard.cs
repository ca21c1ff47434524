//选更换阵型
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

/// <summary>
/// Lists the formations of one formation type, lets the user step through the types with
/// wrap-around, and on confirm applies the formation chosen through getInfoFromItem to the lineup.
/// In normal mode with no match type it saves the choice to the server and reports the new lineup
/// strength.
/// </summary>
public class ChangeFormationBoard : CCMaskBehaviour
{
    [SerializeField]
    protected RectTransform content_;
    //更改阵型按钮
    [SerializeField]
    protected Button goLeftButton_;
    //更改阵型按钮
    [SerializeField]
    protected Button goRightButton_;
    //确定按钮
    [SerializeField]
    protected Button goSureButton_;
    //显示阵型类型
    [SerializeField]
    protected Text formationInfoText_;
    //正常时true，对战结果或回放时false
    private bool isSaveServer_;

    private LineupBoard lineupBoard_;
    private Lineup lineup_;
    [HideInInspector]
    public Transform boardParentChangeFormation_;
    /// <summary>
    /// The type currently listed; the _442 start value is replaced in Start by the lineup's own
    /// formation type.
    /// </summary>
    private formationType formationType_ = formationType._442;

    //IE加载阵型有单独方法
    private bool flagOfIe = false;

    //阵型单个item
    private Formation formation_;

    IEnumerator Start()
    {
        lineupBoard_ = UIExtend.CCFindInParents<LineupBoard>(transform);
        lineup_ = lineupBoard_.getLineupData();
        isSaveServer_ = lineupBoard_.IsSaveServer();

        // Waits frame by frame until playerClub exists, since the listeners and the reload read
        // its formation data.
        while(GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        //加载元素，设置按钮监听
        goLeftButton_.onClick.AddListener(goLeftButton_click);
        goRightButton_.onClick.AddListener(goRightButton_click);
        goSureButton_.onClick.AddListener(goSureButton_click);

        formationType_ = lineupBoard_.getLineupData().formation.type;
        formation_ = lineupBoard_.getLineupData().formation;
        //根据阵型类型加载界面
        StartCoroutine(reloadFormations(formationType_));
    }

    //根据阵型类型加载界面数据
    public void reload(formationType formationType)
    {
        StartCoroutine(reloadFormations(formationType));
    }

    protected IEnumerator reloadFormations(formationType formationType)
    {
        // The buff fetch runs as a separate coroutine that is not awaited, so items may be built
        // before the buffs arrive.
        StartCoroutine(IEGetFormationBuffsWrapper());

        // Removes the previous type's items before the new ones are built.
        UIExtend.CCRemoveAllChildren(content_);

        // Builds every formation from the source and keeps only those of the requested type,
        // creating one item for each match.
        Formation[] dataArray = CCEntityFactory.createBySource<Formation>();
        for (int i = 0, len = dataArray.Length; i < len; i++)
        {
            if (dataArray[i].type == formationType)
            {
                Formation itemData = dataArray[i];
                ChangeFormationBoardItem itemRewardGet = CMM.current.ui.show<ChangeFormationBoardItem>(content_);

                // When gameformationArray is null the item is still created, but loadData is not
                // called for it.
                if (GM.current.playerClub.gameformationArray != null)
                {
                    FormationCost[] gameformationCostArray = GM.current.playerClub.gameformationArray.Where(a => a.formationId == itemData.id).ToArray();
                    itemRewardGet.loadData(itemData, gameformationCostArray);
                }
                
                itemRewardGet.boardParent_ = this.transform;
                //选中的大标题
                formationInfoText_.text = itemData.typeName;

            };
            // Yields one frame for each entry of dataArray, not for each match, so loading time
            // grows with the whole formation table.
            yield return new WaitForEndOfFrame();
        }
        flagOfIe = true;
    }

    public void goLeftButton_click()
    {
        if (flagOfIe)
        {
            //點擊按鈕暫時失效
            formationType_ -= 1;
            // Enum value 0 works as the lower bound here: stepping below the first type reaches 0,
            // which is replaced by _334, the last type.
            if (formationType_ == 0) formationType_ = formationType._334;
            reload(formationType_);
            flagOfIe = false;
        }
    }

    public void goRightButton_click()
    {
        if (flagOfIe)
        {
            // Going right from _334 first sets 0, so the increment lands on value 1, the first
            // type.
            if (formationType_ == formationType._334) formationType_ = (formationType)0;
            formationType_ += 1;
            reload(formationType_);
            flagOfIe = false;
        }
    }

    //确定改变阵型
    public void getInfoFromItem(Formation formation)
    {
        // Only records the selection; nothing is applied until the confirm button is pressed.
        formation_ = formation;
    }

    //确定按钮被点击
    private void goSureButton_click()
    {
        StartCoroutine(goSureButtonOnclick());
    }

    public void Destroy()
    {
        // When the selected formation has an effective buff, refreshes the lineup area and
        // positions and resets card abilities. The buff used is the one for the lineup's current
        // formationId, which this method does not change.
        if (formation_ != null)
        {
            FormationBuff formationBuff = GM.current.playerClub.gameformationBuffs.FirstOrDefault(a=> a.formationId == formation_.id);
            if (formationBuff != null && formationBuff.isEffective)
            {
                lineupBoard_.lineupArea.reloadWhenFormationChange(false);
                lineupBoard_.tacticAndFormationArea.OnCardPositionChanged();

                GM.current.playerClub.gameFormationBuff = GM.current.playerClub.gameformationBuffs.FirstOrDefault(a => a.formationId == lineup_.formationId);

                CardItem[] cardItems = lineupBoard_.lineupArea.GetComponentsInChildren<CardItem>();
                if (cardItems != null)
                {
                    for (int i = 0, len = cardItems.Length; i < len; i++)
                    {
                        cardItems[i].resetAbilityValue();
                    }
                }
            }
        }
    }

    private IEnumerator goSureButtonOnclick()
    {
        // The match type is read once and decides both the formation save and the later strength
        // update.
        LineupMatchType matchType = lineupBoard_.getLineupMatchType();
        //更改当前阵型已经可以更换设置成功
        if (formation_ != null && formation_.id != lineup_.formationId)
        {
            if (isSaveServer_)
            {
                // In a match mode the server is not called, but the lineup is still changed in
                // memory below.
                if (matchType == LineupMatchType.None)
                {
                    var setLineupFormation = new SetLineupFormationWrapper();
                    if (GM.current.playerClub.isGuest)
                    {
                        setLineupFormation.homeOrGuest = 1;
                    }
                    else
                    {
                        setLineupFormation.homeOrGuest = 0;
                    }
                    setLineupFormation.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;
                    setLineupFormation.formationId = formation_.id;
                    yield return StartCoroutine(setLineupFormation.sync());
                    // On a server error the coroutine ends with the board still open and the
                    // lineup unchanged.
                    if (setLineupFormation.hasServerError)
                    {
                        yield break;
                    }
                    setLineupFormation.syncToMemory();
                }

                lineup_.formationId = formation_.id;

                lineupBoard_.lineupArea.reloadWhenFormationChange(false);
                lineupBoard_.tacticAndFormationArea.OnCardPositionChanged();
            }
            else
            {
                lineup_.formationId = formation_.id;
                lineupBoard_.lineupArea.reloadWhenFormationChange(false);
                lineupBoard_.tacticAndFormationArea.OnCardPositionChanged();
            }
            //成功提示
            CMM.current.ui.showSingletonMessage("更换阵容成功", 1.5f);
            CMM.current.playSoundEffect("Audio/changeFormation");

            // Set only when the formation actually changed.
            GM.current.playerClub.isChangeBaller = true;//标记阵型改变
        }
        else
        {
            // Reached when the selected formation is already the lineup's formation; the same id
            // is assigned again and the area refreshed.
            CMM.current.ui.showSingletonMessage(l.localize("已是当前阵容"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            lineup_.formationId = formation_.id;
            lineupBoard_.lineupArea.reloadWhenFormationChange(false);
            lineupBoard_.tacticAndFormationArea.OnCardPositionChanged();
        }
        // FirstOrDefault gives null when the lineup's formation has no buff entry.
        GM.current.playerClub.gameFormationBuff = GM.current.playerClub.gameformationBuffs.FirstOrDefault(a => a.formationId == lineup_.formationId);

        // Each card recomputes its ability values so they reflect the new formation buff.
        CardItem[] cardItems = lineupBoard_.lineupArea.GetComponentsInChildren<CardItem>();
        if (cardItems != null)
        {
            for (int i = 0, len = cardItems.Length; i < len; i++)
            {
                cardItems[i].resetAbilityValue();
            }
        }

        // The area refreshes again after the ability reset, so positions and totals use the new
        // values.
        lineupBoard_.lineupArea.reloadWhenFormationChange(false);
        lineupBoard_.tacticAndFormationArea.OnCardPositionChanged();

        if (matchType == LineupMatchType.None)
        {
            var updateLineupStrength = new UpdateLineupStrengthWrapper();
            if (GM.current.playerClub.isGuest)
            {
                updateLineupStrength.homeOrGuest = 1;
            }
            else
            {
                updateLineupStrength.homeOrGuest = 0;
            }
            updateLineupStrength.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;
            updateLineupStrength.formationId = lineup_.formationId;
            // The total ability is read after cards are reset and the area refreshed, so it
            // reflects the new formation.
            updateLineupStrength.tatolAbility = lineupBoard_.tacticAndFormationArea.getAbilityValue();
            yield return StartCoroutine(updateLineupStrength.sync());
            if (updateLineupStrength.hasServerError)
            {
                // A server error here also leaves the board open.
                yield break;
            }
            updateLineupStrength.syncToMemory();
        }
        // The board closes only after every server step has succeeded.
        UIExtend.CCClose(transform, true);
    }

    private IEnumerator IEGetFormationBuffsWrapper()
    {
        // Normal mode fetches regular buffs, Tactics mode fetches the buffs for tacticianCupMatch,
        // and any other match type fetches nothing.
        LineupMatchType matchType = lineupBoard_.getLineupMatchType();
        if (matchType == LineupMatchType.None)
        {
            var getFormationBuffsWrapper = new GetFormationBuffsWrapper();
            yield return StartCoroutine(getFormationBuffsWrapper.sync());
            if (getFormationBuffsWrapper.hasServerError)
            {
                yield break;
            }
            getFormationBuffsWrapper.syncToMemory();
        }
        else if(matchType == LineupMatchType.Tactics)
        {
            var getTacticianFormationBuffsWrapper = new GetTacticianFormationBuffsWrapper();
            getTacticianFormationBuffsWrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
            yield return StartCoroutine(getTacticianFormationBuffsWrapper.sync());
            if (getTacticianFormationBuffsWrapper.hasServerError)
            {
                yield break;
            }
            getTacticianFormationBuffsWrapper.syncToMemory();
        }
    }
}
