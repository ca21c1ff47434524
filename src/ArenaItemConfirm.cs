/*
 * Shows one reward icon with its count and quality frames, and opens a CommonTip about it on
 * click. loadData chooses sprites by the item's ClassType and stores the item, plus the
 * ClubTeamLogo for badges, which click reads later. Start wires the button, so click relies on
 * loadData having stored a non-null item first.
 */
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class ArenaItemConfirm : CCMaskBehaviour
{
	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Image avatar_;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Image itemImage_;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Image qualityAvatar_;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Image debirsAvatar_;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Image stoneAvatar_;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Text numText_;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Button itemButton_;
	/// <summary>
	/// Set by loadData. click reads its type and id when no logo was stored.
	/// </summary>
	private ItemGroupItem itemGroupItem_;
	/// <summary>
	/// Set only for Badge items. When it is non-null, click shows the logo tip instead of the type
	/// and id tip.
	/// </summary>
	private ClubTeamLogo clubTeamLogo_;
	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23608))
		{
			IFix.WrappersManagerImpl.GetPatch(23608).__Gen_Wrap_2(this);
			return;
		}
		itemButton_.onClick.AddListener(click);
	}
	private void click()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23609))
		{
			IFix.WrappersManagerImpl.GetPatch(23609).__Gen_Wrap_2(this);
			return;
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		CommonTip commonTip = CMM.current.ui.show<CommonTip>();
		// Badges pass the whole logo object; all other types pass their type and id.
		if (clubTeamLogo_ != null)
		{
			commonTip.loadData(clubTeamLogo_);
		}
		else
		{
			commonTip.loadData(itemGroupItem_.type, itemGroupItem_.id);
		}
	}
	/// <summary>
	/// A null item leaves the view unchanged.
	/// </summary>
	public void loadData(ItemGroupItem itemGroupItem)
	{
		if (IFix.WrappersManagerImpl.IsPatched(23604))
		{
			IFix.WrappersManagerImpl.GetPatch(23604).__Gen_Wrap_7(this, itemGroupItem);
			return;
		}
		if (!(itemGroupItem == null))
		{
			itemGroupItem_ = itemGroupItem;
			numText_.text = itemGroupItem.number.ToString();
			// A count of exactly 1 shows blank text, so 3 shows "3" and 1 shows nothing.
			if (itemGroupItem.number == 1)
			{
				numText_.text = "";
			}
			ClassType type = itemGroupItem.type;
			if (type == ClassType.Card)
			{
				// The card is found by id among all created cards. Its frame colour comes from the
				// player's club FIFA ability for that card.
				Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault((Card a) => a.id == itemGroupItem.id);
				itemImage_.sprite = CMM.current.ui.createSprite(type, card.resId);
				debirsAvatar_.gameObject.SetActive(false);
				stoneAvatar_.gameObject.SetActive(false);
				int fifaAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, fifaAbility);
				qualityAvatar_.gameObject.SetActive(true);
			}
			else if (type == ClassType.ClubExp || type == ClassType.Money || type == ClassType.Diamond || type == ClassType.TacticsMoney || type == ClassType.Energy || type == ClassType.PopularityNumbers || type == ClassType.LeagueCount || type == ClassType.Cup || type == ClassType.SocietyCount || type == ClassType.ExpeditionMoney || type == ClassType.GoldenAwardsCount)
			{
				// Currency-like types use a generic sprite per type and fixed quality frame 1,
				// with the debris and stone overlays hidden.
				itemImage_.sprite = CMM.current.ui.createSprite(type);
				debirsAvatar_.gameObject.SetActive(false);
				stoneAvatar_.gameObject.SetActive(false);
				qualityAvatar_.gameObject.SetActive(true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);
			}
			else if (type == ClassType.Armor || type == ClassType.ArmorDebris || type == ClassType.CardSoulStone || type == ClassType.ConsumeItem || type == ClassType.ConsumeItemDebris || type == ClassType.DesignScroll || type == ClassType.DesignScrollDebris || type == ClassType.FreeArmorDebris || type == ClassType.FreeArmorMaterial)
			{
				// Item-like types are created through CCEntityFactory and framed by their
				// qualityId. The debris frame sprite is set for all of them but shown only for
				// debris and soul-stone types.
				Item item = CCEntityFactory.create(type, itemGroupItem.id) as Item;
				itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
				qualityAvatar_.gameObject.SetActive(true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
				itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
				debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
				// Debris types show the debris frame, and CardSoulStone also shows the stone
				// overlay. Both returns end the method, so the badge and jersey checks below are
				// skipped.
				if (type == ClassType.ArmorDebris || type == ClassType.CardSoulStone || type == ClassType.ConsumeItemDebris || type == ClassType.DesignScrollDebris || type == ClassType.FreeArmorDebris)
				{
					debirsAvatar_.gameObject.SetActive(true);
					if (type == ClassType.CardSoulStone)
					{
						stoneAvatar_.gameObject.SetActive(true);
					}
					return;
				}
				debirsAvatar_.gameObject.SetActive(false);
				stoneAvatar_.gameObject.SetActive(false);
				return;
			}
			if (type == ClassType.Badge)
			{
				ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
				// The sprite's type comes from the logo's resType cast to ClassType, with frame
				// fixed at 5.
				itemImage_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
				debirsAvatar_.gameObject.SetActive(false);
				stoneAvatar_.gameObject.SetActive(false);
				qualityAvatar_.gameObject.SetActive(true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
				clubTeamLogo_ = clubTeamLogo;
			}
			else if (type == ClassType.Jersey)
			{
				CardJersey cardJersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
				// The jersey sprite comes from its resId, with frame fixed at 5 like badges.
				itemImage_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);
				debirsAvatar_.gameObject.SetActive(false);
				stoneAvatar_.gameObject.SetActive(false);
				qualityAvatar_.gameObject.SetActive(true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
			}
			else
			{
				// Any other type gets only a type sprite. The frames and overlays keep whatever
				// visibility they already had.
				itemImage_.sprite = CMM.current.ui.createSprite(type);
			}
		}
	}
}
