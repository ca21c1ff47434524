/*
 * Shows one card row in the guild lending list and opens the lending board when tapped. loadData
 * fills every visual from the wrapper's card, looking up sprites and records by the card's ids,
 * and keeps the card for the click handler. Start copies Board and Index from the nearest
 * GuildCardBagBoard once, and rentCard passes those values on with the card.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GuildCardBagItem : MonoBehaviour
{
	[SerializeField]
    protected Image avatar_;
	[SerializeField]
    protected Image cardColorImg_; //卡片颜色
	[SerializeField]
    protected Image positionColor_; //添加位置颜色
	[SerializeField]
    protected Text positionText_;
	[SerializeField]
    protected Text name_;
	[SerializeField]
    protected Text level_;
	[SerializeField]
    protected StarProgress stars_;
	[SerializeField]
    protected Image stepImg_;
	[SerializeField]
    protected Image countryImage_;
	[SerializeField]
    protected Image FIFAAbility_;
	[SerializeField]
    protected Text guildContribution_;  //公会贡献
	[SerializeField]
	protected Button itemBtn_;

	[SerializeField]
    private Text CaptainText_;
	[SerializeField]
    private GameObject NoCaptain_; //队长描述
	[SerializeField]
    private Text clubText_;

	[SerializeField]
    protected Image sysRent_;   //系统租借图片

	[SerializeField]
    protected Image state_;   //卡的伤病状态图片

    private BagCardUIWrapper bagCardWrapper_; //球员接口
    private Card bagCard;

    public int Board = 0;   //选中的列表
    public int Index = -1;

    // Use this for initialization
    void Start()
    {
        itemBtn_.onClick.AddListener(rentCard);
        // The ints are copied here once, so later changes on the parent board do not reach this
        // row.
        Board = transform.CCFindInParents<GuildCardBagBoard>().Board;
        Index = transform.CCFindInParents<GuildCardBagBoard>().Index;
    }

    public void loadData(BagCardUIWrapper bagCardWrapper)
    {
        bagCardWrapper_ = bagCardWrapper;
        bagCard = bagCardWrapper_.bagCard;
        avatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, bagCard.resId);
        countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(bagCard.countryId);

        //卡池里球员  显示的能力额
        int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(bagCard, true);

        FIFAAbility_.sprite = CMM.current.ui.createSprite<DrawCardTextImage>(showFIFAAbility);
        cardColorImg_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, showFIFAAbility);

        positionColor_.sprite = CMM.current.ui.createSprite<CardPostion>((int)bagCard.footballerPosition1.mini());
        positionText_.text = GM.current.playerClub.getCardPosChName(bagCard.footballerPosition1);

        name_.text = bagCard.name;
        level_.text = "Lv." + bagCard.level.ToString();
        stars_.value = bagCard.star;

        // A borderResId of 0 hides the image instead of loading a sprite.
        if (bagCard.stepsLayer.borderResId == 0)
        {
            stepImg_.gameObject.SetActive(false);
        }
        else
        {
            stepImg_.gameObject.SetActive(true);
            stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(bagCard.stepsLayer.borderResId);
        }

        var exchInfo = CCEntityFactory.createBySource<CardLendSocietySum>();  //公会贡献列表
        int showFIFAAbility1 = GM.current.playerClub.getCardFIFAAbility(bagCard); //玩家界面展示的能力值等级
        // The contribution text is hidden when no CardLendSocietySum record has a qualityId equal
        // to this value.
        var myexchInfo = exchInfo.FirstOrDefault(a => a.qualityId == showFIFAAbility1);

        this.guildContribution_.gameObject.SetActive(myexchInfo != null);
        if (myexchInfo != null)
        {
            this.guildContribution_.text = myexchInfo.SocietySum.ToString();
        }

        //队长技能展示
        CaptainText_.gameObject.SetActive(bagCard.captainSkill != 0);
        // The captain text and its placeholder are always shown opposite to each other.
        NoCaptain_.SetActive((bagCard.captainSkill == 0));
        if (bagCard.captainSkill != 0)
        {
            CaptainSkill captainSkillRepository = CCEntityFactory.create<CaptainSkill>(bagCard.captainSkill);
            CaptainText_.text = captainSkillRepository.memo;
        }

        clubText_.text = CCEntityFactory.create<CardClub>(bagCard.cardClubId).footballerClub;

        sysRent_.gameObject.SetActive(GM.current.playerClub.isSysRentCardId(bagCard.id));

        state_.sprite = CMM.current.ui.createSprite<CardState>(bagCard.CardState);
    }

    private void rentCard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // bagCard is still null if loadData has not run before the click.
        CMM.current.ui.show<LenCard>().load(bagCard, Board, Index);


    }
}
