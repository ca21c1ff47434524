/*
 * Shows one ranking group, made of a title, a no-data label and a list of item rows, chosen by an
 * integer index. load picks the title and label text from the index and sets showType. It then
 * starts a coroutine that rebuilds Content_ one item per frame, using the item's load for showType
 * 0 or CustomLoad1 for showType 1. The watch button, wired in Start, opens a fuller board for the
 * same index, either through a PRIVORARankBoard up the hierarchy or by showing a new board prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankHomePageGroup : MonoBehaviour
{
    [SerializeField]
    protected RectTransform Content_;
    [SerializeField]
    protected GameObject[] Title_;
    [SerializeField]
    protected Button BtnWatch_;
    [SerializeField]
    protected Text NoData_;
    protected int index_;

    protected bool fromRankBoard_;

    private bool TacticianCup_;

    //0排位赛 1公会 4全区公会 5是敲指定次数金币 6最默契组合 7超卡王大赛 8公会大乱斗 9争夺资源王 10高塔大赛
    private int showType;

    private void Start()
    {
        BtnWatch_.onClick.AddListener(OnWatchClick);
    }

    public virtual void load(int index, PRIVORAHomePageRankData[] homePageRankData, bool FromRankBoard = true, bool TacticianCup = false)
    {
        index_ = index;

        for (int i = 0; i < Title_.Length; i++)
        {
            // Only the title whose position equals the index is active, and an index not less than
            // Title_.Length leaves every title hidden.
            Title_[i].SetActive(i == index);
        }

        // Null and empty arrays both count as no data here, though Show only returns early on
        // null; an empty array just creates no items.
        NoData_.gameObject.SetActive(homePageRankData == null || homePageRankData.Length == 0);
        switch (index_)
        {
            case 0: //排位赛排名信息
                NoData_.text = "没有排位赛排行信息";
                break;
            case 1: //公会
                NoData_.text = "没有公会排行信息";
                break;
            case 4://全区公会
                NoData_.text = "没有全区公会排行信息";
                break;
            case 5://敲指定次数的金币
            case 6://最默契组合的排名
            case 7://超卡王大赛的排名
            case 8://公会大乱斗的排名
            case 9://争夺资源王的排名
            case 10://高塔大赛的排名
                // showType starts at 0 and is set only here, so a later load with index 0, 1 or 4
                // keeps whatever value an earlier load left.
                showType = 1;
                NoData_.text = "暂无排行信息";
                break;
            default:

                break;
        }

        startShow(index, homePageRankData);
        fromRankBoard_ = FromRankBoard;
        TacticianCup_ = TacticianCup;
    }

    public void startShow(int groupIndex, PRIVORAHomePageRankData[] homePageRankData)
    {
        // Stopping the previous run first keeps two Show coroutines from adding rows to Content_
        // at once when load is called again before the last list finished.
        if (show_ != null)
        {
            StopCoroutine(show_);
        }
        show_ = Show(groupIndex, homePageRankData);
        StartCoroutine(show_);
    }

    private System.Collections.IEnumerator show_;

    protected virtual System.Collections.IEnumerator Show(int groupIndex, PRIVORAHomePageRankData[] homePageRankData)
    {
        UIDFCExtend.PRIVORARemoveAllChildren(Content_);

        if (homePageRankData == null)
        {
            yield break;
        }

        int allItemCount = homePageRankData.Length;
        for (int i = 0; i < allItemCount; i++)
        {
            PRIVORARankHomePageItem item = CMM.current.ui.show<PRIVORARankHomePageItem>("Prefabs/UI/Rank/", Content_);
            if (showType == 0)
            {
                item.load(groupIndex, i, homePageRankData[i]); //把homePageRankData[i]传给DFCRankHomePageItem.load(1，横向布局)
            }
            else if (showType == 1)
            {
                item.CustomLoad1(groupIndex, i, homePageRankData[i]);//纵向布局
            }
            
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    protected virtual void OnWatchClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Indexes 0, 1 and 4 with fromRankBoard_ need a PRIVORARankBoard above this object in the
        // hierarchy.
        var rankBoard = UIDFCExtend.PRIVORAFindInParents<PRIVORARankBoard>(transform);
        switch (index_)
        {
            case 0:
                rankBoard.QualifyRankClick_click();
                break;
            case 1:
                rankBoard.SocietyReputationRealClick();
                break;
            case 4:
                if (fromRankBoard_)
                {
                    rankBoard.SocietyReputationRealClick();
                }
                else
                {
                    CMM.current.ui.showScale<PRIVORARankBoard>("Prefabs/UI/Rank/")
                        .initBoard(PRIVORARankType.PRIVORARankSociety);
                }
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                CMM.current.ui.showScale<PRIVORASuperCardRankBoard>("Prefabs/UI/Hotspot/");
                break;
            case 8:
                CMM.current.ui.showScale<PRIVORASocietyWarRankBoard>("Prefabs/UI/Hotspot/SocietyWar/");
                break;
            case 9:
                CMM.current.ui.showScale<PRIVORASnatchPointsRankBoard>("Prefabs/UI/Hotspot/SnatchPoint/");
                break;
            case 10:
                CMM.current.ui.showScale<PRIVORATowerRankBoard>("Prefabs/UI/Hotspot/Tower/");
                break;
            default:

                break;
        }
    }
}
