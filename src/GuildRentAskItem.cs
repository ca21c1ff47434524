/*
 * Renders one row of the guild rental list and runs the borrow flow for that row. GuildRentBoard
 * hands each SocietyLeaseInfo to load, which either shows the settings panel or prepares the lent
 * card and fills the labels. Button state and backgrounds come from leaseState, the lender's club
 * id and the sign of societyLeaseId. A click on the ask button runs ask, which checks the
 * remaining ask count, then the currency when the lease id is -1, then duplicate borrows, before
 * it opens a confirm or replace board. Confirming starts BorrowCardClick_Ie, which calls the
 * server, reloads the parent rental list and then sends updated lineup ability totals.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuildRentAskItem : MonoBehaviour
{
    /// <summary>
    /// loadCard clears this transform and then places a new ShowCardItem under it.
    /// </summary>
    [SerializeField]
    protected Transform CardTrans_;

    [SerializeField]
    private Text LendName_;

    [SerializeField]
    private Text Postion_;

    [SerializeField]
    private Image Captain_;

    [SerializeField]
    private Text CaptainText_;

    [SerializeField]
    private Image CaptainImage_;

    [SerializeField]
    private GameObject NoCaptain_;

    [SerializeField]
    private Text State_;

    [SerializeField]
    private Text BorrowName_;
    
    [SerializeField]
    private Button askBtn_;

    [SerializeField]
    private Text askText_;

    /// <summary>
    /// load reads index 1 as the caption for an available lease and index 2 for a borrowed one, so
    /// the array needs at least three entries.
    /// </summary>
    [SerializeField]
    private string[] Desc_;

    [SerializeField]
    private Text CostText_;
    
    [SerializeField]
    private Image CostImage_;

    [SerializeField]
    private Image CardState_;
    
    [SerializeField]
    private GameObject NormalBg_;

    [SerializeField]
    private GameObject SystemBg_;

    [SerializeField]
    private GameObject RentCardInfo_;

    [SerializeField]
    private GameObject SettingInfo_;
    
    [SerializeField]
    private GuildRentSettingItem GuildRentSettingItem_;

    /// <summary>
    /// Found in Start among the parents; BorrowCardClick_Ie uses it to reload the rental list, and
    /// ask passes it to the replace board.
    /// </summary>
    private GuildInfoBoard guildInfoBoard_;
    
    SocietyLeaseInfo societyLeaseInfo_;

    /// <summary>
    /// Compared with -1 to pick the paid-purchase path in ask and ShowConfirmBoard, and sent to the
    /// server as the lease to borrow.
    /// </summary>
    private int societyLeaseId_;

    private Card card_;

    private ItemGroup borrowCost_;

    /// <summary>
    /// Blocks a second borrow request while one is still running; both the error and the success
    /// paths clear it.
    /// </summary>
    private bool borrowCardClick;

    private void Start()
    {
        guildInfoBoard_ = GetComponentInParent<GuildInfoBoard>();
        // Start runs once, so only one listener is added even when load is called on the same row
        // many times.
        askBtn_.onClick.AddListener(askClick);
    }

    /// <summary>
    /// A settings row only toggles panels and backgrounds, so societyLeaseId_, card_ and
    /// borrowCost_ keep whatever an earlier load on this row set.
    /// </summary>
    public void load(SocietyLeaseInfo societyLeaseInfo)
    {
        RentCardInfo_.SetActive(!societyLeaseInfo.showSetting);
        SettingInfo_.SetActive(societyLeaseInfo.showSetting);
        if (societyLeaseInfo.showSetting)
        {
            NormalBg_.SetActive(false);
            SystemBg_.SetActive(true);
        }
        else
        {
            societyLeaseInfo_ = societyLeaseInfo;
            
            societyLeaseId_ = societyLeaseInfo.societyLeaseId;
            borrowCost_ = societyLeaseInfo.borrowCost;
            // The player's cards, gathered with LineupMatchType.None, are what each lent card's
            // fetter bonus is checked against.
            var rentCard =
                GM.current.playerClub.GetRentTotalCards(GM.current.playerClub.totalCards, LineupMatchType.None);
            // Each lent card gets its armor recalculated and its fetters checked, then
            // abilityValue is replaced by newAbilityValue so the displayed ability includes that
            // result.
            for (int i = 0, len = societyLeaseInfo.lendCardInfo.Length; i < len; i++)
            {
                societyLeaseInfo.lendCardInfo[i].calArmor();
                societyLeaseInfo.lendCardInfo[i].isOnFetterAll(rentCard, RefreshFetterType.AllCards);
                societyLeaseInfo.lendCardInfo[i].abilityValue =
                    societyLeaseInfo.lendCardInfo[i].newAbilityValue;
            }
            // Only the first lent card is shown and borrowed, so lendCardInfo must hold at least
            // one card; a borrowed lease (leaseState 1) shows it covered.
            card_ = societyLeaseInfo.lendCardInfo[0];
            loadCard(card_, societyLeaseInfo.leaseState == 1);
            // Red names go to negative ids other than -99: -1 is red, while -99 and 5 are plain.
            LendName_.text = societyLeaseInfo.societyLeaseId < 0 && societyLeaseInfo.societyLeaseId != -99 ?
                string.Format("<color=red>{0}</color>", societyLeaseInfo.lendName) : societyLeaseInfo.lendName;
            // Positions are joined with spaces, and a zero second or third position is skipped, so
            // positions 1 and 0 and 3 give two names.
            var str = GM.current.playerClub.getCardPosChName(card_.footballerPosition1);
            if (card_.footballerPosition2 != 0)
            {
                str+=" "+GM.current.playerClub.getCardPosChName(card_.footballerPosition2);
            }
            if (card_.footballerPosition3 != 0)
            {
                str+=" "+GM.current.playerClub.getCardPosChName(card_.footballerPosition3);
            }
            Postion_.text = str;
            if (societyLeaseInfo.leaseState == 1)
            {
                Postion_.color = new Color(94f / 255, 48f / 255, 48f / 255);
            }
            // A captainSkill of 0 means no skill; otherwise the skill text comes from a
            // CaptainSkill entity built from that id.
            Captain_.gameObject.SetActive(card_.captainSkill != 0);
            NoCaptain_.SetActive(card_.captainSkill == 0);
            if (card_.captainSkill != 0)
            {
                var captainSkill = CCEntityFactory.create<CaptainSkill>(card_.captainSkill);
                CaptainText_.text = captainSkill.memo;
            }

            // The button is hidden only for the player's own lease that no one has borrowed
            // (leaseState 0 and lendClubId equal to the player's club).
            askBtn_.gameObject.SetActive(societyLeaseInfo.leaseState != 0 || !(societyLeaseInfo.lendClubId == GM.current.playerClub.id));
            // The else branch also runs when the button is hidden, and it resets the material so a
            // recycled row does not stay gray.
            if (askBtn_.gameObject.activeSelf &&societyLeaseInfo.leaseState == 1)
            {
                var gray = new Material(Shader.Find("Sprites/Gray"));
                askBtn_.GetComponent<Image>().material = gray;
                askBtn_.interactable = false;
                askText_.text = Desc_[2];
                askText_.color = Color.grey;
            }
            else
            {
                askBtn_.GetComponent<Image>().material = null;
                askBtn_.interactable = true;
                askText_.text = Desc_[1];
                var str_color = new Color(82f / 255, 15f / 255, 15f / 255);
                askText_.color = str_color;
            }

            // The state label shows in exactly the case where the ask button is hidden.
            State_.gameObject.SetActive(societyLeaseInfo.leaseState == 0 && societyLeaseInfo.lendClubId == GM.current.playerClub.id);
            BorrowName_.gameObject.SetActive(societyLeaseInfo.leaseState == 1);
            if (societyLeaseInfo.leaseState == 1)
            {
                BorrowName_.text = societyLeaseInfo.borrowName;
            }
            
            // A positive id gets the normal background, a negative id other than -99 gets the
            // system background with a cost icon, and ids 0 and -99 get neither.
            NormalBg_.SetActive(societyLeaseInfo.societyLeaseId > 0);
            SystemBg_.SetActive(societyLeaseInfo.societyLeaseId < 0 && !(societyLeaseInfo.societyLeaseId == -99));
            CostImage_.gameObject.SetActive(
                societyLeaseInfo.societyLeaseId < 0 && !(societyLeaseInfo.societyLeaseId == -99));
            if (societyLeaseInfo.societyLeaseId < 0 && societyLeaseInfo.societyLeaseId != -99)
            {
                CostText_.text = borrowCost_.firstGroupItem.number.ToString();
                CostImage_.sprite = CMM.current.ui.createSprite(borrowCost_.firstGroupItem.type);
            }
            CardState_.sprite = CMM.current.ui.createSprite<CardState>(3);
        }
    }
    /// <summary>
    /// Each call destroys the previous card view and creates a new ShowCardItem prefab.
    /// </summary>
    public void loadCard(Card card, bool showCover = false) {
        UIExtend.CCRemoveAllChildren(CardTrans_);
        GameObject cardItemObject = CMM.current.ui.createPrefab<ShowCardItem>();
        CMM.current.ui.show<ShowCardItem>(CardTrans_, cardItemObject).loadData(card,showCover);
    }

    private void askClick(){
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(ask());
    }
    
    /// <summary>
    /// The checks run in order and each failure shows a message and stops: the ask count first,
    /// then the currency only for lease id -1, then canAsk.
    /// </summary>
    private IEnumerator ask(){
        if (GM.current.playerClub.societyAskCount <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("您的租用次数已用完！"), 1.5f);
            yield break;
        }

        if (societyLeaseId_ == -1)
        {
            if (borrowCost_.firstGroupItem.type == ClassType.Diamond &&
                GM.current.playerClub.diamond < borrowCost_.firstGroupItem.number)
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond,"钻石不足！前往充值？");
                yield break;
            }

            if (borrowCost_.firstGroupItem.type == ClassType.Money &&
                GM.current.playerClub.money < borrowCost_.firstGroupItem.number)
            {
                // A money shortfall opens the currency board only at club level 12 or higher;
                // below that only a short message appears.
                if (GM.current.playerClub.level >= 12)
                {
                    CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Money,"金币不足！使用点金手？");
                }
                else
                {
                    CMM.current.ui.showSingletonMessage(l.localize("金币不足！"), 1.5f);
                }
                yield break;
            }
        }

        // When canAsk is false the replace board opens instead of the confirm board, with no
        // duplicate check.
        if (GM.current.playerClub.canAsk)
        {
            if (GM.current.playerClub.isBorrowedSameCard(card_.id))
            {
                CMM.current.ui.showSingletonMessage(l.localize("您已借入相同球员！"), 1.5f);
                yield break;
            }
            ShowConfirmBoard();
        }
        else
        {
            CMM.current.ui.show<GuildRentReplaceBoard>().Load(societyLeaseInfo_,guildInfoBoard_);
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// The id -1 path shows the price with its unit, and a cost type other than Diamond or Money
    /// leaves the unit empty; other ids show the card name. The text is localized after formatting,
    /// and the extra argument 50 fills a placeholder only if the localized text still has one.
    /// </summary>
    public void ShowConfirmBoard()
    {
        var str = string.Empty;
        if (societyLeaseId_ == -1)
        {
            var str_unit = string.Empty;
            if (borrowCost_.firstGroupItem.type == ClassType.Diamond)
            {
                str_unit = "钻石";
            }
            else if (borrowCost_.firstGroupItem.type == ClassType.Money)
            {
                str_unit = "金币";
            }
            str = string.Format("是否花费{0}{1}，直接购买外援？\n<color=red>注：也可以通过公会其他会员免费租借外援，系统租借会正常消耗租用球员次数。</color>", borrowCost_.firstGroupItem.number,str_unit);
        }
        else
        {
            str = string.Format("是否租借<color=#33CC00>{0}</color>？如果租借球员有队长技，租借成功自动获得激活外援队长技。", card_.name);
        }
        
        var board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize(str),50), "");
        // The confirm callback can fire more than once; borrowCardClick keeps the borrow from
        // being sent twice.
        board.OnConfirm = () =>
        {
            StartCoroutine(BorrowCardClick_Ie(board));
        } ;
    }

    private IEnumerator BorrowCardClick_Ie(ControllableConfirmBoard board)
    {
        if (borrowCardClick)
        {
            yield break;
        }
        borrowCardClick = true;
        BorrowCardByLendInfoWrapper bcil = new BorrowCardByLendInfoWrapper();
        bcil.societyLeaseId = societyLeaseId_;
        yield return StartCoroutine(bcil.sync());
        if (bcil.hasServerError)
        {
            borrowCardClick = false;
            // The board closes on a server error too, but no local state is changed.
            UIExtend.CCClose(board.gameObject.transform, true);
            yield break;
        }
        // The result is committed locally before the list reload and the lineup ability
        // calculation that follows.
        bcil.syncToMemory();
        guildInfoBoard_.guildRentBoard_.Load();
        borrowCardClick = false;
        UIExtend.CCClose(board.gameObject.transform, true);
        CMM.current.ui.showSingletonMessage(string.Format(l.localize("您已成功租借球员{0}！"), card_.name), 1.5f);
        yield return StartCoroutine(updateLineupAbility());
    }

    /// <summary>
    /// Computes lineup 1 as the guest total and lineup 0 as the home total and sends both; local
    /// memory is updated only when the server reports no error.
    /// </summary>
    private IEnumerator updateLineupAbility()
    {
        var updateLineupAbilityWrapper = new UpdateLineupAbilityWrapper();
        updateLineupAbilityWrapper.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
        updateLineupAbilityWrapper.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
        yield return StartCoroutine(updateLineupAbilityWrapper.sync());
        if (updateLineupAbilityWrapper.hasServerError)
        {
            yield break;
        }
        updateLineupAbilityWrapper.syncToMemory();
    }
}
