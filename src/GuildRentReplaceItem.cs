/*
 * Shows one of the player's rent cards as a candidate to be replaced by the card lent under a
 * guild lease, with its positions and captain skill. Pressing replace checks for a duplicate
 * borrow, then shows a confirm board whose text depends on the lease id. Confirming runs a
 * coroutine that sends the replace request, stores the result, recomputes and uploads lineup
 * ability, reloads the guild rent list and closes both boards. A flag blocks a second request
 * while one is in flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildRentReplaceItem : MonoBehaviour
{
    [SerializeField] protected Transform CardTrans_;
    [SerializeField] Text Postion_;
    [SerializeField] GameObject Captain_;
    [SerializeField] Text CaptainText_;
    [SerializeField] GameObject NoCaptain_;
    [SerializeField] Button replaceBtn_;
    GuildInfoBoard guildInfoBoard_;
    Card oldCard_;
    Card newCard_;
    ItemGroup borrowCost_;
    SocietyLeaseInfo societyLeaseInfo_;
    /// <summary>
    /// Set while IEReplaceClick runs and cleared on both its error and success paths, so repeated
    /// confirms send only one request.
    /// </summary>
    bool replaceCardClick = false;

    // Start is called before the first frame update
    void Start()
    {
        replaceBtn_.onClick.AddListener(replaceClick);
    }
    public void load(Card card, SocietyLeaseInfo societyLeaseInfo, GuildInfoBoard guildInfoBoard)
    {
        guildInfoBoard_ = guildInfoBoard;
        societyLeaseInfo_ = societyLeaseInfo;
        borrowCost_ = societyLeaseInfo.borrowCost;
        oldCard_ = card;
        // The lease must carry at least one lent card; an empty lendCardInfo throws here.
        newCard_ = societyLeaseInfo.lendCardInfo[0];
        loadCard(oldCard_);

        // Position codes of 0 are skipped, so positions (2, 0, 4) show the names for 2 and 4
        // separated by a space.
        string positionText_ = GM.current.playerClub.getCardPosChName(oldCard_.footballerPosition1);
        if (oldCard_.footballerPosition2 != 0)
        {
            positionText_ = positionText_ + " " + GM.current.playerClub.getCardPosChName(oldCard_.footballerPosition2);
        }
        if (oldCard_.footballerPosition3 != 0)
        {
            positionText_ = positionText_ + " " + GM.current.playerClub.getCardPosChName(oldCard_.footballerPosition3);
        }
        Postion_.text = positionText_;
        Captain_.SetActive(oldCard_.captainSkill != 0);
        NoCaptain_.SetActive(oldCard_.captainSkill == 0);
        if (oldCard_.captainSkill != 0)
        {
            CaptainSkill captainSkill = CCEntityFactory.create<CaptainSkill>(oldCard_.captainSkill);
            CaptainText_.text = captainSkill.memo;
        }
    }

    public void loadCard(Card card, bool showCover = false)
    {
        //移除移除子节点
        CardTrans_.CCRemoveAllChildren();
        GameObject cardItem = CMM.current.ui.createPrefab<ShowCardItem>();
        ShowCardItem cardObj = CMM.current.ui.show<ShowCardItem>(CardTrans_, cardItem);
        cardObj.loadData(card, showCover);
    }

    IEnumerator IEReplaceClick(ControllableConfirmBoard board)
    {
        if (replaceCardClick)
        {
            yield break;
        }else
        {
            replaceCardClick = true;
        }
        ReplaceRentCardWrapper wrapper = new ReplaceRentCardWrapper();
        wrapper.societyLeaseId = societyLeaseInfo_.societyLeaseId;
        wrapper.borrowdCardId = oldCard_.id;
        // On a server error the flag is reset and only the confirm board closes; memory and the
        // rent list stay unchanged.
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            replaceCardClick = false;
            board.transform.CCClose(true);
            yield break;
        }
        wrapper.syncToMemory();
        // Runs after syncToMemory so the lineup ability is computed from the card data just
        // stored; a server error inside it does not stop the steps below.
        yield return StartCoroutine(updateLineupAbility());
        //刷新外援列表
        guildInfoBoard_.guildRentBoard_.Load();
        GuildRentReplaceBoard rentReplaceBoard = this.GetComponentInParent<GuildRentReplaceBoard>();
        if (rentReplaceBoard != null)
        {
            rentReplaceBoard.transform.CCClose(true);
        }
        board.transform.CCClose(true);
        replaceCardClick = false;
        CMM.current.ui.showSingletonMessage(string.Format(l.localize("您已成功租借球员{0}！"), newCard_.name), 1.5f);
    }
    void replaceClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Refused when a card with this id is already borrowed, unless GetNormalIdByCardId gives
        // the same value for the new and the old card.
        if (GM.current.playerClub.isBorrowedSameCard(newCard_.id) && GM.current.playerClub.GetNormalIdByCardId(newCard_.id) != GM.current.playerClub.GetNormalIdByCardId(oldCard_.id))
        {
            CMM.current.ui.showSingletonMessage(l.localize("您已借入相同球员！"), 1.5f);
            return;
        }
        string context = string.Empty;
        // A negative lease id other than -99 gets a purchase prompt showing the first cost item's
        // amount with a diamond or money label, and any other cost type leaves the label empty.
        // All other ids get the rent prompt naming the old card.
        if (societyLeaseInfo_.societyLeaseId < 0 && societyLeaseInfo_.societyLeaseId != -99)
        {
            string costTypeStr = string.Empty;
            if (borrowCost_.firstGroupItem.type == ClassType.Diamond)
            {
                costTypeStr = "钻石";
            }
            else if (borrowCost_.firstGroupItem.type == ClassType.Money)
            {
                costTypeStr = "金币";
            }
            context = string.Format("是否花费{0}{1}，直接购买外援？\n<color=red>注：也可以通过公会其他会员免费租借外援，系统租借会正常消耗租用球员次数。</color>", borrowCost_.firstGroupItem.number, costTypeStr);
        }
        else
        {
            context = string.Format("是否租借<color=#33CC00>{0}</color>？如果租借球员有队长技，租借成功自动获得激活外援队长技。", oldCard_.name);
        }
        ControllableConfirmBoard board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize(context), 50), "");
        board.OnConfirm = () =>
        {
            StartCoroutine(IEReplaceClick(board));
        };
    }

    IEnumerator updateLineupAbility()
    {
        //更新阵容的战力数据
        UpdateLineupAbilityWrapper updateLineupAbility = new UpdateLineupAbilityWrapper();
        //更新总战力
        updateLineupAbility.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
        // The guest total is taken with argument 1 and the home total with 0; on a server error
        // nothing is written to memory.
        updateLineupAbility.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
        yield return StartCoroutine(updateLineupAbility.sync());
        if (updateLineupAbility.hasServerError)
        {
            yield break;
        }
        updateLineupAbility.syncToMemory();
    }
}
