using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UniLinq;






using System.IO.Compression;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class PRIVORAPlacementBallersPositionBoard : MonoBehaviour
{


    //title
    [SerializeField]
    protected Text title_;

    [SerializeField]
    protected RectTransform contentTrans_;

    [SerializeField]
    protected Button sureBtn_;



    private PRIVORALineupBoard lineupBoard;

    //本地数据 数据等级
    private PRIVORADataToGrade[] dataToGrades;


    //阵容中被选中的cardId
    private int cardId_;

    private int skillIndex_;

    //阵中球员的索引
    private int cardIndex_;


    private PRIVORAPlacementBallersPositionItem placementBallersPositionItem;
    private PRIVORACard[] cardItems;
    void Awake()
    {

        sureBtn_.onClick.AddListener(sureClick);
    }



    /// <summary>
    /// 排序
    /// </summary>
    public PRIVORACard[] sortCards(PRIVORACard[] cards, int skillIndex)
    {

        //队长技
        if (skillIndex == 1)
        {
            var data = cards.OrderByDescending(a => a.captainSkill).ToArray();
            for (int i = 0; i < data.Length; i++)
            {

                for (int j = 0; j < data.Length - i - 1; j++)
                {
                    if (data[j].FIFAAbility < data[j + 1].FIFAAbility && data[j + 1].captainSkill > 0)
                    {
                        PRIVORACard temp = data[j + 1];
                        data[j + 1] = data[j];
                        data[j] = temp;
                    }
                }
            }
            return data;
        }

        //罚点球 罚任意球 
        if (skillIndex == 2 || skillIndex == 5)
        {
            return cards.OrderByDescending(a => a.getAttributeSum("shoot")).ToArray();
        }


        return cards.OrderByDescending(a => a.getAttributeSum("passBall")).ToArray();
    }

    public void onload(int skillIndex)
    {

        setTitle(skillIndex);

        dataToGrades = PRIVORAEntityFactory.createBySource<PRIVORADataToGrade>();

        lineupBoard = this.PRIVORAFindInParents<PRIVORALineupBoard>();

        cardItems = lineupBoard.generateStartingCards();
        var GkCardId = cardItems[0].id;
        skillIndex_ = skillIndex;

        cardItems = sortCards(cardItems, skillIndex);//排序  罚任意球 罚点球优先显示射门属性高的球员
        for (int i = 0; i < cardItems.Length; i++)
        {
            var item = CMM.current.ui.show<PRIVORAPlacementBallersPositionItem>("Prefabs/UI/Lineup/", contentTrans_);
            item.loadCards(lineupBoard.getCards());
            if (skillIndex == 1)
            {
                item.isCaptionSkill(cardItems[i].id);
                if (cardItems[i].id == lineupBoard.getLineupData().captainCardId)
                {
                    item.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().captainCardId;
                    placementBallersPositionItem = item;
                }
                else
                {
                    item.rushItem(false);
                }

            }
            else if (skillIndex == 2)
            {
                item.isFreeKick(cardItems[i].id, GkCardId);
                if (cardItems[i].id == lineupBoard.getLineupData().freeKickCardId)
                {
                    item.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().freeKickCardId;
                    placementBallersPositionItem = item;
                }
                else
                {
                    item.rushItem(false);
                }
            }
            else if (skillIndex == 3)
            {
                item.isRightThrow(cardItems[i].id, GkCardId);
                if (cardItems[i].id == lineupBoard.getLineupData().rightLineThrowCardId)
                {
                    item.rushItem(true);

                    cardId_ = lineupBoard.getLineupData().rightLineThrowCardId;
                    placementBallersPositionItem = item;
                }
                else
                {
                    item.rushItem(false);
                }
            }

            else if (skillIndex == 4)
            {
                item.isCornerKick(cardItems[i].id, GkCardId);
                if (cardItems[i].id == lineupBoard.getLineupData().rightCornerKickCardId)
                {
                    item.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().rightCornerKickCardId;
                    placementBallersPositionItem = item;
                }
                else
                {
                    item.rushItem(false);
                }
            }
            else if (skillIndex == 5)
            {
                item.isPenaltyKick(cardItems[i].id, GkCardId);
                if (cardItems[i].id == lineupBoard.getLineupData().penaltyKickCardId)
                {
                    item.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().penaltyKickCardId;
                    placementBallersPositionItem = item;
                }
                else
                {
                    item.rushItem(false);
                }

            }

            else if (skillIndex == 6)
            {
                item.isLeftThrow(cardItems[i].id, GkCardId);
                if (cardItems[i].id == lineupBoard.getLineupData().leftLineThrowCardId)
                {
                    item.rushItem(true);
                    cardId_ = lineupBoard.getLineupData().leftLineThrowCardId;
                    placementBallersPositionItem = item;
                }
                else
                {
                    item.rushItem(false);
                }
            }

        }


    }


    /// <summary>
    /// 选中球员
    /// </summary>
    public void rush(int cardId, PRIVORAPlacementBallersPositionItem item)
    {
        

        if (null != placementBallersPositionItem)
        {
            placementBallersPositionItem.rushItem(false);
        }
        placementBallersPositionItem = item;
        placementBallersPositionItem.rushItem(true);
        if (skillIndex_ == 1)
        {
            lineupBoard.getLineupData().captainCardId = cardId;


        }
        else if (skillIndex_ == 2)
        {
            lineupBoard.getLineupData().freeKickCardId = cardId;
        }
        else if (skillIndex_ == 3)
        {
            lineupBoard.getLineupData().rightLineThrowCardId = cardId;
        }
        else if (skillIndex_ == 4)
        {
            lineupBoard.getLineupData().rightCornerKickCardId = cardId;
            lineupBoard.getLineupData().leftCornerKickCardId = cardId;
        }
        else if (skillIndex_ == 5)
        {
            lineupBoard.getLineupData().penaltyKickCardId = cardId;
        }
        else if (skillIndex_ == 6)
        {
            lineupBoard.getLineupData().leftLineThrowCardId = cardId;
        }



    

        if (cardId_ != cardId)
        {
            DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
        }

    }

    private void setTitle(int index)
    {
        string name = "";
        if (index == 1)
        {
            name = "队长技";
        }
        if (index == 2)
        {
            name = "任意球";
        }
        if (index == 3)
        {
            name = "右边线球";
        }
        if (index == 4)
        {
            name = "角球";
        }
        if (index == 5)
        {
            name = "点球";
        }
        if (index == 6)
        {
            name = "左边线球";
        }
        title_.text = name;
    }



    private void sureClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
      



        StartCoroutine(sure());
    }



    IEnumerator sure()
    {
        var matchType = lineupBoard.getLineupMatchType();
        if (matchType == PRIVORALineupMatchType.Qualifying || matchType == PRIVORALineupMatchType.Battle)
        {
            yield return StartCoroutine(returnDataToServer());
        }
        GetComponentInParent<PRIVORAPlacementBallersBoard>().onload();
        yield return new WaitForEndOfFrame();
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    /// <summary>
    /// 本次联赛/比赛上阵信息(阵型详情) 
    /// 同步到服务器
    /// </summary>
    /// <returns>The to server.</returns>
    IEnumerator returnDataToServer()
    {
        PRIVORAPlacementBallersWrapper wrapper = new PRIVORAPlacementBallersWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType; ;
        wrapper.captainId = lineupBoard.getLineupData().captainCardId;
        wrapper.penaltyKickCardId = lineupBoard.getLineupData().penaltyKickCardId;
        wrapper.freeKickCardId = lineupBoard.getLineupData().freeKickCardId;
        wrapper.rightCornerKickCardId = lineupBoard.getLineupData().rightCornerKickCardId;
        wrapper.leftCornerKickCardId = lineupBoard.getLineupData().leftCornerKickCardId;
        wrapper.rightLineThrowCardId = lineupBoard.getLineupData().rightLineThrowCardId;
        wrapper.leftLineThrowCardId = lineupBoard.getLineupData().leftLineThrowCardId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        yield return new WaitForEndOfFrame();
    }



}
