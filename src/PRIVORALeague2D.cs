/*
 * Marker that follows a point on a 3D sphere and starts a practice match when its button is
 * clicked. Each LateUpdate moves it to the sphere point in world space, with z lowered by 2.
 * setText must run before any click, because the click coroutine ends in loadSelfLineupData, which
 * reads the stored practice data to filter cards and to build the save key. The click path asks
 * the server for the society id, then society buffs when there is a society, then star cards,
 * before it loads a lineup and shows the lineup board.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 联赛技能点 泡泡点
/// </summary>
public class PRIVORALeague2D : MonoBehaviour
{
    [HideInInspector]
    public Transform sphereTrans;

    [HideInInspector]
    public Vector3 spherePoint;

    [SerializeField]
    private Text text_;

    [SerializeField]
    private Image iconImage;

    [SerializeField]
    protected Button battleBtn;

    private PRIVORAPracticeData privoRaPracticeData_;

    /// <summary>
    /// Guards against overlapping click coroutines. It is set on entry and cleared on every
    /// server-error exit and before the lineup loads.
    /// </summary>
    private bool isClick = false;

    private void Start()
    {
        battleBtn.onClick.AddListener(battleClick);
    }

    private void LateUpdate()
    {
        var pos = getBindingPos();
        // Subtracting 2 after the transform puts the marker at a smaller z than the bound sphere
        // point.
        pos.z -= 2;
        transform.position = pos;
    }

    internal Vector3 getBindingPos()
    {
        // With no sphere bound, the marker is placed at the world origin.
        if (sphereTrans == null)
        {
            return Vector3.zero;
        }

        return sphereTrans.TransformPoint(spherePoint);
    }

    /// <summary>
    /// 选中
    /// </summary>
    internal void makeBig()
    {
        // The last sibling is drawn after, and so above, the other children of the same parent.
        transform.SetAsLastSibling();
        // Running actions are stopped first so that this scale does not run alongside one started
        // by makeSmall.
        transform.stopAllAction();
        transform.runAction(new CCEaseSineOut(new CCScaleTo(4f, 0.25f)));
    }

    public void setText(PRIVORAPracticeData privoRaPracticeData, string text, int iconId)
    {
        text_.text = text;
        iconImage.sprite = CMM.current.ui.createSprite<PracticeBadge>(iconId);
        this.privoRaPracticeData_ = privoRaPracticeData;
    }

    /// <summary>
    /// 正常
    /// </summary>
    internal void makeSmall()
    {
        transform.stopAllAction();
        transform.runAction(new CCScaleTo(1.0f, 0.25f));
    }

    private void battleClick()
    {
        StartCoroutine(IEBattleClick());
    }

    /// <summary>
    /// 开始比赛
    /// </summary>
    private IEnumerator IEBattleClick()
    {
        if (isClick)
        {
            yield break;
        }

        isClick = true;

        PRIVORAGetClubSocietyIdWrapper getSocietId = new PRIVORAGetClubSocietyIdWrapper();
        // Each request runs sync, then checks hasServerError, then calls syncToMemory. On an
        // error, isClick is reset so the button works again.
        yield return StartCoroutine(getSocietId.sync());
        if (getSocietId.hasServerError)
        {
            isClick = false;
            yield break;
        }

        // Buffs are asked for only when societyId is positive. That value is read after the
        // society-id reply has been written to memory.
        getSocietId.syncToMemory();

        //拿到公会BUFF
        if (DFCGM.current.PRIVORAPlayerClub.societyId > 0)
        {
            var reqGetBuffs = new PRIVORAGetSocietyBuffsWrapper();
            yield return StartCoroutine(reqGetBuffs.sync());
            if (reqGetBuffs.hasServerError)
            {
                isClick = false;
                yield break;
            }

            reqGetBuffs.syncToMemory();
            DFCGM.current.PRIVORAPlayerClub.societyBuffs = reqGetBuffs.GetSocietyBuffs();
            reqGetBuffs = null;
        }

        //区分是否向服务器询问星秀卡
        if (DFCGM.current.PRIVORAPlayerClub.canAskStarCards)
        {
            var req = new GetStarCardsWrapper();
            yield return StartCoroutine(req.sync());
            if (req.hasServerError)
            {
                isClick = false;
                yield break;
            }

            req.syncToMemory();
            req = null;
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.SetStarCards();
        }

        // Cleared before the lineup loads, so a later click can run the whole path again.
        isClick = false;

        //设置租赁卡的配置表ID
        DFCGM.current.PRIVORAPlayerClub.SetRentCoach();

        //加载数据
        loadSelfLineupData();
    }

    public void loadSelfLineupData()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        DFCGM.current.PRIVORAPlayerClub.cards = null; //必须重新设置首发卡牌， 否则会记录去掉不能用的恋爱卡和助教卡
        DFCGM.current.PRIVORAPlayerClub.lineup = null;

        // Keeps only cards with displayLevelLimit 1 whose ability value is at most cardLimits. For
        // example, with cardLimits 3, a card whose FIFAAbilityEnumValue is 4 is left out.
        PRIVORACard[] temp = DFCGM.current.PRIVORAPlayerClub.allCards.Where(a =>
                a.displayLevelLimit == 1 && (int)a.FIFAAbilityEnumValue <= privoRaPracticeData_.cardLimits)
            .ToArray(); //预测得分过渡,实际传过来的是原始卡牌数据。
        DFCGM.current.PRIVORAPlayerClub.cards = DFCGM.current.PRIVORAPlayerClub.CloneCards(temp);
        // The key joins channel, area, account and practice id with underscores, so each account
        // keeps one saved lineup per practice. For example, 1, 2, 3 and 7 give
        // 1_2_3_7_PRIVORASysDiskPracticeData.
        var diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskPracticeData>(
            string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId,
                CMM.current.user.areaId, CMM.current.user.accountId, privoRaPracticeData_.id) +
            "_PRIVORASysDiskPracticeData");
        if (diskData != null)
        {
            // A saved lineup is used only if checkLineUp accepts it against the filtered cards.
            // Otherwise, as when nothing is saved, the first dFClineupList lineup is
            // shallow-copied and getPctice supplies the tactics.
            if (DFCGM.current.PRIVORAPlayerClub.checkLineUp(diskData.privoRaLineup, DFCGM.current.PRIVORAPlayerClub.cards))
            {
                DFCGM.current.PRIVORAPlayerClub.lineup = diskData.privoRaLineup;
                DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = diskData.privoRaLineupItem;
            }
            else
            {
                DFCGM.current.PRIVORAPlayerClub.lineup = DFCGM.current.PRIVORAPlayerClub.dFClineupList[0].lineup.ShallowCopy(); //首发
                DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = DFCGM.current.PRIVORAPlayerClub.getPctice();
                //默认战术阵型
            }
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.lineup = DFCGM.current.PRIVORAPlayerClub.dFClineupList[0].lineup.ShallowCopy(); //首发
            DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = DFCGM.current.PRIVORAPlayerClub.getPctice(); //默认战术阵型
        }

        // Lineup items and practice items are applied, and matchType is set to Practice, before
        // the board is shown and loaded from the club's lineup and cards.
        DFCGM.current.PRIVORAPlayerClub.setAllCardsLineupItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems,
            DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards);
        DFCGM.current.PRIVORAPlayerClub.setPcticeItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems, false);
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Practice;
        var lb = CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/");
        lb.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards,
            PRIVORALineupMatchType.Practice);
        // The board gets the practice entry after loadData, so it knows which practice's limits
        // and save key belong to this lineup.
        lb.setPracticeData(privoRaPracticeData_);
    }
}
