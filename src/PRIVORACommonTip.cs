/*
 * Fills one reusable item-detail panel (title, subtitle, body text, comment, price, icon, quality
 * frame, debris overlay, prop-card marker) for many kinds of game entities. Each loader looks its
 * entity up through PRIVORAEntityFactory or DFCGM.current.PRIVORAPlayerClub, builds sprites with
 * CMM.current.ui.createSprite, and turns elements on or off. The same panel object is refilled by
 * successive calls, and an element a loader does not touch keeps what the previous call left in
 * it. For that reason each loader hides the elements it does not use. The close button, wired in
 * Start, closes the panel through UIDFCExtend.PRIVORAClose.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
public class PRIVORACommonTip : PRIVORAMaskBehaviour
{

	/// <summary>
	/// These serialized references are assigned in the Unity inspector. Every loader below writes
	/// into or toggles this same set of elements, so a value set by one call stays until another
	/// call changes it.
	/// </summary>
	[SerializeField]
	protected Text topTitle_;

	[SerializeField]
	protected Image qualityAvatar_;

	[SerializeField]
	protected Image itemAvatar_;

	[SerializeField]
	protected Image debirsAvatar_;

	[SerializeField]
	protected Text title;

	[SerializeField]
	protected Text subTitle;

	[SerializeField]
	protected Text content;

	[SerializeField]
	protected Text comment;

	[SerializeField]
	protected Text priceText;

	[SerializeField]
	protected Image priceIcon;

	[SerializeField]
	protected Button closeButton_;

	public Transform boardParent_;

	[SerializeField]
	protected Image propCardImage_;

    [SerializeField]
    protected Image qualityFg_;

	void Start()
	{
		// The listener is registered once, when Unity calls Start, so close clicks are handled
		// only after the panel has become active at least once.
		closeButton_.onClick.AddListener(() => closeButton_click());
	}

	/// <summary>
	/// Picks one branch per kind of entity from itemType. A type that matches no branch leaves the
	/// panel as the previous call left it, apart from the resets at the top.
	/// </summary>
	public void loadData(PRIVORAClassType itemType, int itemId)
	{
		// These resets are shared by every branch: the prop-card marker and the quality-foreground
		// holder start hidden and the quality frame starts visible. A branch that ignores these
		// elements therefore gets these defaults rather than the previous item's state.
		propCardImage_.gameObject.SetActive(false);
		qualityAvatar_.gameObject.SetActive(true);
		qualityFg_.transform.parent.gameObject.SetActive(false);
		if (itemType == PRIVORAClassType.Card)
		{
			var gameCard = PRIVORAEntityFactory.create<PRIVORACard>(itemId);
			subTitle.gameObject.SetActive(true);
			itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, gameCard.resId);
			title.text = gameCard.name;
			// A negative level is shown as level one. For example, level -1 gives "LV.1" and level
			// 3 gives "LV.3".
			if (gameCard.level < 0)
			{
				subTitle.text = "LV.1";
			}
			else
			{
				subTitle.text = "LV." + gameCard.level;
			}
			// When the debug state is on, the body text is left empty instead of showing the memo,
			// country and club lines.
			if (CMM.current.getDebugState())
			{
				content.text = "";
			}
			else
			{
				content.text = string.Format("{0}\n国家：{1}\n俱乐部：{2}", gameCard.tipsMemo, gameCard.country.country, gameCard.club.footballerClub);
			}
			debirsAvatar_.gameObject.SetActive(false);
			comment.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(false);
			// The frame colour index comes from the club's ability value for this card, not from a
			// quality field on the card.
			var level = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(gameCard, true);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, level);
		}
		else if (itemType == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
		{
			var gameItem = PRIVORAEntityFactory.create(itemType, itemId) as PRIVORAItem;
			subTitle.gameObject.SetActive(false);
			itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, gameItem.resId);
			title.text = gameItem.name;
			content.text = gameItem.memo;
			debirsAvatar_.gameObject.SetActive(false);
			comment.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(false);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, gameItem.qualityId);
			// The prop-card marker is shown for every item id except 99999.
			propCardImage_.gameObject.SetActive(gameItem.id != 99999);
		}
		else if (itemType == PRIVORAClassType.Money || itemType == PRIVORAClassType.Diamond || itemType == PRIVORAClassType.TacticsMoney || itemType == PRIVORAClassType.QualifyScore || itemType == PRIVORAClassType.DoubleScore || itemType == PRIVORAClassType.ClubExp
			|| itemType == PRIVORAClassType.Energy || itemType == PRIVORAClassType.PopularityNumbers || itemType == PRIVORAClassType.LeagueCount || itemType == PRIVORAClassType.SocietyCount || itemType == PRIVORAClassType.ExpeditionMoney || itemType == PRIVORAClassType.GoldenAwardsCount
			|| itemType == PRIVORAClassType.VIPExp || itemType == PRIVORAClassType.SocietySum || itemType == PRIVORAClassType.SocietyLeaguePoints || itemType == PRIVORAClassType.SocietyReputationPoints || itemType == PRIVORAClassType.SocietyMoney || itemType == PRIVORAClassType.PRIVORACoreGameMatchCurrency)
		{
			// This path needs an item-type entry whose id equals the enum's integer value; with
			// Diamond, for example, it looks up id (int)PRIVORAClassType.Diamond. If no entry
			// matches, tmp is null and reading its name throws a NullReferenceException.
			var itemTypes = PRIVORAEntityFactory.createBySource<PRIVORAItemType>();
			itemAvatar_.sprite = CMM.current.ui.createSprite(itemType);
			var tmp = itemTypes.FirstOrDefault(a => a.id == (int)itemType);
			title.text = tmp.name;
			content.text = tmp.memo;
			subTitle.gameObject.SetActive(false);
			comment.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			debirsAvatar_.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(false);
			// The quality frame is hidden here; the start of this method shows it again for the
			// next item.
			qualityAvatar_.gameObject.SetActive(false);
		}
		else if (itemType == PRIVORAClassType.HonorCup)
		{
			var gameHonor = PRIVORAEntityFactory.create<PRIVORAHonorRoom>(itemId);
			itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, gameHonor.resId);
			title.text = gameHonor.name;
			content.text = gameHonor.memo;
			subTitle.gameObject.SetActive(false);
			comment.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			debirsAvatar_.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(false);
			qualityAvatar_.gameObject.SetActive(true);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, gameHonor.qualityId);
		}
		else if (itemType == PRIVORAClassType.PRIVORAArmor || itemType == PRIVORAClassType.PRIVORAArmorDebris || itemType == PRIVORAClassType.PRIVORACardSoulStone || itemType == PRIVORAClassType.PRIVORAConsumeItem || itemType == PRIVORAClassType.PRIVORAConsumeItemDebris || itemType == PRIVORAClassType.PRIVORADesignScroll
			|| itemType == PRIVORAClassType.PRIVORADesignScrollDebris || itemType == PRIVORAClassType.PRIVORAFreeArmorDebris || itemType == PRIVORAClassType.FreeArmorMaterial || itemType == PRIVORAClassType.PRIVORACoreGameArmor || itemType == PRIVORAClassType.PRIVORACoreGameProp || itemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
		{
			// The result is cast with 'as', so a factory object that is not a PRIVORAItem comes
			// back as null here. The icon below is keyed by the item's own type rather than by
			// itemType.
			var gameItem = PRIVORAEntityFactory.create(itemType, itemId) as PRIVORAItem;
			title.text = gameItem.name;
			priceText.text = gameItem.price.ToString();
			priceIcon.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Money);
			priceIcon.gameObject.SetActive(true);
			priceText.gameObject.SetActive(true);
			subTitle.gameObject.SetActive(false);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, gameItem.qualityId);
			itemAvatar_.sprite = CMM.current.ui.createSprite(gameItem.type, gameItem.resId);
			// The debris overlay sprite is set for every type in this branch, but it is shown only
			// for the five debris-like types checked next.
			debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, gameItem.qualityId);
			if (itemType == PRIVORAClassType.PRIVORAArmorDebris || itemType == PRIVORAClassType.PRIVORACardSoulStone || itemType == PRIVORAClassType.PRIVORAConsumeItemDebris || itemType == PRIVORAClassType.PRIVORADesignScrollDebris || itemType == PRIVORAClassType.PRIVORAFreeArmorDebris)
			{
				debirsAvatar_.gameObject.SetActive(true);
				// A soul stone with id 99999 is the one debris-like case whose overlay stays
				// hidden.
				if(itemType == PRIVORAClassType.PRIVORACardSoulStone && gameItem.id == 99999)
				{
					debirsAvatar_.gameObject.SetActive(false);
				}
			}
			else
			{
				debirsAvatar_.gameObject.SetActive(false);
			}
			// Armor uses both text areas: the attribute summary goes in the body and the memo goes
			// in the comment. Every other type puts its memo in the body and hides the comment.
			if (itemType == PRIVORAClassType.PRIVORAArmor)
			{
				comment.gameObject.SetActive(true);
				content.text = (gameItem as PRIVORAArmor).getFriendlyAttributeText();
				comment.text = gameItem.memo;
			}
			else
			{
				content.text = gameItem.memo;
				comment.gameObject.SetActive(false);
			}
			if (itemType == PRIVORAClassType.PRIVORACoreGameProp)
			{
				var tmp = gameItem as PRIVORACoreGameProp;
				// A prop whose goodsType is 10 shows the icon of its transferCard card instead of
				// its own, and the prop-card marker is turned on.
				if (tmp.goodsType == 10)
				{
					var tmpCard = PRIVORAEntityFactory.create<PRIVORACard>(tmp.transferCard);
					itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, tmpCard.resId);
					propCardImage_.gameObject.SetActive(true);
				}
			}
		}
		else if (itemType == PRIVORAClassType.Jersey)
		{
			var gameJersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemId);
			itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(gameJersey.resId);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, gameJersey.qualityId);
			// Club and country jerseys take their title from the club or country entity named by
			// badgeId. Any other jersey type uses the jersey's own name.
			if (gameJersey.type == PRIVORACardJerseyType.club)
			{
				title.text = PRIVORAEntityFactory.create<PRIVORACardClub>(gameJersey.badgeId).footballerClub;
			}
			else if (gameJersey.type == PRIVORACardJerseyType.country)
			{
				title.text = PRIVORAEntityFactory.create<PRIVORACardCountry>(gameJersey.badgeId).country;
			}
			else {
				title.text = gameJersey.name;
			}
			content.text = gameJersey.memo;
			subTitle.gameObject.SetActive(false);
			comment.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			debirsAvatar_.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(false);
		}
		else if (itemType == PRIVORAClassType.Badge)
		{
			var tmpClubTeamLogo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemId);
			// The icon is scaled to 1.5 on every axis before the team-logo overload fills the
			// rest. No loader in this class sets the scale back.
			itemAvatar_.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			loadData(tmpClubTeamLogo);
		}
		else if (itemType == PRIVORAClassType.Border)
		{
			qualityAvatar_.gameObject.SetActive(true);
			debirsAvatar_.gameObject.SetActive(false);
			subTitle.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			comment.gameObject.SetActive(false);
			var gameBorder = PRIVORAEntityFactory.create<PRIVORABorder>(itemId);
			// The border sprite is keyed by itemId directly, not by a resource id, and the quality
			// frame always uses colour index 7.
			itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORABorder>(itemId);
			if (qualityAvatar_ != null)
			{
				qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 7);
			}
			title.text = gameBorder.name;
			content.text = gameBorder.memo;
		}
		else if (itemType == PRIVORAClassType.SecretaryCloth)
		{
			topTitle_.text = string.Format(DFCI.DFClocalize("小秘书服装"));
			var gameBorder = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemId);
			qualityAvatar_.gameObject.SetActive(true);
			debirsAvatar_.gameObject.SetActive(false);
			subTitle.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			comment.gameObject.SetActive(false);
			title.text = gameBorder.name;
			content.text = gameBorder.memo;
			// The secretary outfit always uses quality colour index 5, and its icon is keyed by
			// badgeId.
			qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 5);
			itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(gameBorder.badgeId);
		}
		else if(itemType == PRIVORAClassType.PRIVORACoach)
		{
			topTitle_.text = string.Format(DFCI.DFClocalize("教练"));
			// The coach comes from the player's club, not from the factory. If no coach has this
			// id, only topTitle_ changes and every other element keeps its previous state.
			var coach = DFCGM.current.PRIVORAPlayerClub.GetCoachById(itemId);
			if (coach != null)
			{
				title.text = coach.name;
				if (CMM.current.getDebugState())
				{
					content.text = "";
				}
				else
				{
					content.text = string.Format("国家：{0}\n俱乐部：{1}\n{2}", coach.Country, coach.Club, coach.getFriendlyAttributeText());
				}
				priceIcon.gameObject.SetActive(false);
				priceText.gameObject.SetActive(false);
				subTitle.gameObject.SetActive(false);
				qualityAvatar_.gameObject.SetActive(true);
				debirsAvatar_.gameObject.SetActive(false);
				// The comment area is shown only when the coach has a skill (skillId > 0), and the
				// same check decides below whether its text is filled.
				comment.gameObject.SetActive(coach.skillId > 0);
				var tmp = DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(coach);
				itemAvatar_.sprite = CMM.current.ui.createSprite("CoachHeadIcon/", tmp);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, (int)coach.quality);
				if (coach.skillId > 0)
				{
					var skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(coach.skillId);
					// The text carries Unity rich-text color and size tags, so the Text component
					// must have rich text enabled for them to render as formatting.
					comment.text = string.Format("<color=white><size=18>教练技能</size>\n{0}：{1}</color>", skill.name, skill.memo);
				}
			}
		}
		else if (itemType == PRIVORAClassType.PRIVORACoreGameCardPositionProperty)
		{
			var tmpProperty = PRIVORAEntityFactory.create<PRIVORACardPositionProperty>(itemId);
			title.text = tmpProperty.name;
			subTitle.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(true);
			priceText.gameObject.SetActive(true);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, tmpProperty.qualityId);
			itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.PRIVORACoreGameCardPositionProperty, tmpProperty.resId);
			comment.gameObject.SetActive(false);
			// The body text comes from the property's meno field.
			content.text = tmpProperty.meno;
		}
		priceIcon.gameObject.SetActive(false);
		priceText.gameObject.SetActive(false);

	}

	/// <summary>
	/// Fills the panel for a team logo; resType is cast straight to PRIVORAClassType to pick the sprite
	/// set.
	/// </summary>
	public void loadData(PRIVORAClubTeamLogo tmpClubTeamLogo)
	{
		// This overload is called directly or from the Badge branch. It hides its own set of
		// elements so it works without the main loader's resets, but it leaves propCardImage_ and
		// the icon scale as they were.
		qualityFg_.transform.parent.gameObject.SetActive(false);
		qualityAvatar_.gameObject.SetActive(true);
		debirsAvatar_.gameObject.SetActive(false);
		subTitle.gameObject.SetActive(false);
		priceIcon.gameObject.SetActive(false);
		priceText.gameObject.SetActive(false);
		comment.gameObject.SetActive(false);
		title.text = tmpClubTeamLogo.name;
		content.text = tmpClubTeamLogo.memo;
		qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, tmpClubTeamLogo.qualityId);
		itemAvatar_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)tmpClubTeamLogo.resType, tmpClubTeamLogo.resId);

	}

	/// <summary>
	/// Handles twelve currency-like types, a subset of the eighteen that the main overload accepts.
	/// Any other type changes only the quality-foreground holder. Unlike the main overload, this
	/// path does not hide the quality frame.
	/// </summary>
	public void loadData(PRIVORAClassType itemType)
	{
		qualityFg_.transform.parent.gameObject.SetActive(false);
		if (itemType == PRIVORAClassType.Money || itemType == PRIVORAClassType.Diamond || itemType == PRIVORAClassType.TacticsMoney || itemType == PRIVORAClassType.QualifyScore || itemType == PRIVORAClassType.DoubleScore || itemType == PRIVORAClassType.ClubExp
			|| itemType == PRIVORAClassType.Energy || itemType == PRIVORAClassType.PopularityNumbers || itemType == PRIVORAClassType.LeagueCount || itemType == PRIVORAClassType.SocietyCount || itemType == PRIVORAClassType.ExpeditionMoney || itemType == PRIVORAClassType.GoldenAwardsCount)
		{
			var itemTypes = PRIVORAEntityFactory.createBySource<PRIVORAItemType>();
			itemAvatar_.sprite = CMM.current.ui.createSprite(itemType);
			var tmp = itemTypes.FirstOrDefault(a => a.id == (int)itemType);
			title.text = tmp.name;
			content.text = tmp.memo;
			subTitle.gameObject.SetActive(false);
			comment.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			debirsAvatar_.gameObject.SetActive(false);
			priceIcon.gameObject.SetActive(false);
		}
	}

	public void loadDataTaskjifen()
	{
		// Shows fixed text with the TaskJifen icon and hides both the quality frame and the
		// prop-card marker, without looking up any entity data.
		qualityFg_.transform.parent.gameObject.SetActive(false);
		var itemTypes = PRIVORAEntityFactory.createBySource<PRIVORAItemType>();
		itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.TaskJifen);
		title.text = "新手经验";
		content.text = "完成新手任务获得的新手经验，获得一定数量可领取钻石奖励。";
		subTitle.gameObject.SetActive(false);
		comment.gameObject.SetActive(false);
		priceText.gameObject.SetActive(false);
		debirsAvatar_.gameObject.SetActive(false);
		priceIcon.gameObject.SetActive(false);
		qualityAvatar_.gameObject.SetActive(false);
		propCardImage_.gameObject.SetActive(false);
	}

	public void loadData(string str)
	{
		// The heading comes from the caller's string, while the icon (card resource 0), title and
		// body are fixed.
		qualityFg_.transform.parent.gameObject.SetActive(false);
		topTitle_.text = string.Format(str);
		itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, 0);
		title.text = "无租借球员";
		content.text = "在公会中租借有队长技的球员，自动激活外援队长技。";
		subTitle.gameObject.SetActive(false);
		comment.gameObject.SetActive(false);
		priceText.gameObject.SetActive(false);
		debirsAvatar_.gameObject.SetActive(false);
		priceIcon.gameObject.SetActive(false);
	}

	/// <summary>
	/// With captainSkill 0 the panel shows the card's own icon and fixed text. Otherwise the
	/// skill's type chooses the icon source, and the title and body come from the skill.
	/// </summary>
	public void loadData(string str, int captainSkill, PRIVORACard cardId, bool isWY)
	{
		qualityFg_.transform.parent.gameObject.SetActive(false);
		topTitle_.text = string.Format(str);
		if (captainSkill == 0)
		{
			itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, cardId.resId);
			title.text = "无外援技";
			content.text = "在公会中租借有队长技的球员，自动激活外援队长技。";
		}
		else
		{
			var gameCaptainSkill = PRIVORAEntityFactory.create<PRIVORACaptainSkill>(captainSkill);
			// Types 1 and 2 both use the card sprite. A skill type outside 1 to 4 leaves the icon
			// from the previous call.
			if (gameCaptainSkill.type == 1)
			{
				itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, cardId.resId);
			}
			else if (gameCaptainSkill.type == 2)
			{
				itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, cardId.resId);
			}
			else if (gameCaptainSkill.type == 3)
			{
				// Type 3 uses the card's compose image instead of its card sprite.
				itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORAComposeImage>(cardId.composeId);
			}
			else if (gameCaptainSkill.type == 4)
			{
				// For type 4, isWY shifts the compose image id by 1000. For example, composeId 25
				// gives image 1025 when isWY is true and 25 when it is false.
				if (isWY)
				{
					itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORAComposeImage>(cardId.composeId + 1000);
				}
				else
				{
					itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORAComposeImage>(cardId.composeId);
				}
			}
			title.text = gameCaptainSkill.name;
			content.text = gameCaptainSkill.memo;
		}
		subTitle.gameObject.SetActive(false);
		comment.gameObject.SetActive(false);
		priceText.gameObject.SetActive(false);
		debirsAvatar_.gameObject.SetActive(false);
		priceIcon.gameObject.SetActive(false);
	}

	public void LoadData(PRIVORALotBuffInfo gameLotBuffInfo)
	{
		qualityFg_.transform.parent.gameObject.SetActive(false);
		// Entity fields are filled only for a non-null buff with a positive itemId. In any other
		// case this method only hides the secondary elements.
		if(gameLotBuffInfo != null && gameLotBuffInfo.itemId > 0)
		{
			topTitle_.text = "运势加成";
			var item = PRIVORAEntityFactory.create<PRIVORAConsumeItem>(gameLotBuffInfo.itemId);
			itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
			title.text = item.name;
			var tmp = PRIVORAEntityFactory.create<PRIVORADrawLotsProperty>(item.effectId1);
			// If the draw-lots property for effectId1 is not found, the body text keeps whatever
			// the previous call put there.
			if(tmp != null)
			{
				content.text = tmp.meno;
			}
		}
		subTitle.gameObject.SetActive(false);
		comment.gameObject.SetActive(false);
		priceText.gameObject.SetActive(false);
		debirsAvatar_.gameObject.SetActive(false);
		priceIcon.gameObject.SetActive(false);
	}

	public void LoadData(PRIVORACoach coach)
	{
		// Fills the panel for a coach's skill. It uses the coach-skill icon and quality sprite
		// folders rather than the ones used by the coach branch of the main loader. With a null
		// coach, only the hiding steps at the end run.
		if(coach != null)
		{
			topTitle_.text = "教练技能";
			var tmp = DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(coach);
			itemAvatar_.sprite = CMM.current.ui.createSprite("CoachSkillHeadIcon/", tmp);
			qualityAvatar_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)coach.quality);
			// The parent of qualityFg_ is turned on here and turned off by the other loaders.
			qualityFg_.transform.parent.gameObject.SetActive(true);
			// The foreground sprite index is the quality plus 100. For example, quality 3 loads
			// frame 3 and foreground 103 from the same folder.
			qualityFg_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)coach.quality + 100);
			// The title and body are replaced only when the coach has a skill; otherwise they keep
			// the previous call's text.
			if(coach.skillId > 0)
			{
				var skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(coach.skillId);
				title.text = skill.name;
				content.text = skill.memo;
			}
		}
		subTitle.gameObject.SetActive(false);
		comment.gameObject.SetActive(false);
		priceText.gameObject.SetActive(false);
		debirsAvatar_.gameObject.SetActive(false);
		priceIcon.gameObject.SetActive(false);
		propCardImage_.gameObject.SetActive(false);
	}
	/// <summary>
	/// Closes the panel through UIDFCExtend.PRIVORAClose, passing true.
	/// </summary>
	private void closeButton_click()
	{
		UIDFCExtend.PRIVORAClose(transform, true);
	}
}
