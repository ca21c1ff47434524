/*
 * Draws one reward item cell: the item picture, a quality frame, and for fragment-like types a
 * debris frame, all chosen by the item's ClassType. loadData stores the ItemGroupItem and, for
 * Badge items, the created ClubTeamLogo. click opens a CommonTip with the logo when one is stored,
 * otherwise with the item's type and id. click reads the fields that loadData sets, so loadData is
 * expected to run first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AccumulatedTop_UpItemGroupItem : MonoBehaviour {
	[SerializeField] protected Image avatar_;
    [SerializeField] protected Image itemImage_;
    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image debirsAvatar_;
    [SerializeField] protected Text numText_;
    [SerializeField] protected Button itemButton_;

	[SerializeField] protected Image fetterImage_;
	[SerializeField] protected Image fetterIconImage_;


	private ItemGroupItem itemGroupItem_;
	/// <summary>
	/// Set only for Badge items; when it is present, click shows the logo tip instead of the type
	/// and id tip.
	/// </summary>
	private ClubTeamLogo clubTeamLogo_;


	void Start(){
		itemButton_.onClick.AddListener(click);
	}

	void click(){
        CMM.current.playSoundEffect("Audio/hitButton");
		CommonTip tip = CMM.current.ui.show<CommonTip>();

		if (clubTeamLogo_ != null) {
			tip.loadData (clubTeamLogo_);
			return;
		}

		tip.loadData (itemGroupItem_.type, itemGroupItem_.id);
	}

	public void loadData(ItemGroupItem itemGroupItem){
		// A null item leaves the cell as it was, including any earlier data.
		if (itemGroupItem == null) {
			return;
		}
		itemGroupItem_ = itemGroupItem;
		fetterImage_.gameObject.SetActive (false);
		fetterIconImage_.gameObject.SetActive (false);
		numText_.text = itemGroupItem.number.ToString();
        // A count of 1 shows no number; any other count, 0 included, is shown as text.
        if (itemGroupItem.number == 1) {
			numText_.text = "";
        }
        switch (itemGroupItem.type)
        {
            case ClassType.Card:
                // The Card is found by scanning every Card the factory creates from its source and
                // taking the first with a matching id. Its ability value from the player club then
                // picks the quality frame.
                Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == itemGroupItem.id);
                itemImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, card.resId);
				debirsAvatar_.gameObject.SetActive(false);
				int quality= GM.current.playerClub.getCardFIFAAbility(card,true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,quality);
				qualityAvatar_.gameObject.SetActive(true);
                break;
            case ClassType.ClubExp:
            case ClassType.Money:
            case ClassType.Diamond:
            case ClassType.TacticsMoney:
            case ClassType.Energy:
            case ClassType.PopularityNumbers:
            case ClassType.LeagueCount:
            case ClassType.Cup:
            case ClassType.SocietyCount:
            case ClassType.ExpeditionMoney:
            case ClassType.GoldenAwardsCount:
                    // These currency and counter types use one generic sprite per type and quality
                    // frame 1.
                    itemImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type);
			        debirsAvatar_.gameObject.SetActive(false);
                    qualityAvatar_.gameObject.SetActive(true);
                    qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,1);
                break;
			case ClassType.Armor:
			case ClassType.ArmorDebris:
			case ClassType.CardSoulStone:
			case ClassType.ConsumeItem:
			case ClassType.ConsumeItemDebris:
			case ClassType.DesignScroll:
			case ClassType.DesignScrollDebris:
			case ClassType.FetterLevelUpDebris:
			case ClassType.FreeArmorDebris:
			case ClassType.FreeArmorMaterial:
				// These types are built through the factory as an Item, whose qualityId picks both
				// the quality frame and the debris frame sprite. The debris frame is shown only
				// for the fragment types listed below.
				Item _item = CCEntityFactory.create(itemGroupItem.type,itemGroupItem.id) as Item;
				itemImage_.sprite = CMM.current.ui.createSprite(_item.type,_item.resId);
                qualityAvatar_.gameObject.SetActive(true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,_item.qualityId);
				itemImage_.sprite = CMM.current.ui.createSprite(_item.type, _item.resId);
				debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor,_item.qualityId);
				if(itemGroupItem.type == ClassType.ArmorDebris||
					itemGroupItem.type == ClassType.CardSoulStone||
					itemGroupItem.type == ClassType.ConsumeItemDebris||
					itemGroupItem.type == ClassType.DesignScrollDebris||
					itemGroupItem.type == ClassType.FreeArmorDebris
				){
					debirsAvatar_.gameObject.SetActive(true);
					// A CardSoulStone with id 99999 keeps the debris frame hidden. Likewise, a
					// FetterLevelUpDebris with that id keeps both fetter images hidden.
					if(itemGroupItem.type == ClassType.CardSoulStone&&_item.id == 99999){
						debirsAvatar_.gameObject.SetActive(false);
					}
				}else{
					debirsAvatar_.gameObject.SetActive(false);

					// Only FetterLevelUpDebris turns the fetter images on; they were hidden at the
					// top of loadData, so other types keep them off.
					if(itemGroupItem.type == ClassType.FetterLevelUpDebris){
						fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris> (_item.qualityId);
						fetterImage_.gameObject.SetActive (_item.id != 99999);
						fetterIconImage_.gameObject.SetActive (_item.id != 99999);
					}

				}
				break;
			case ClassType.Badge:
				// The logo's own resType and resId choose the picture, and its quality frame is
				// fixed at 5, as for Jersey and SecretaryCloth.
				ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
				itemImage_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType,clubTeamLogo.resId);
				debirsAvatar_.gameObject.SetActive (false);
                qualityAvatar_.gameObject.SetActive(true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,5);
				clubTeamLogo_ = clubTeamLogo;
				break;
			case ClassType.Jersey:
				var cardJersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
				itemImage_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);
				debirsAvatar_.gameObject.SetActive (false);
                qualityAvatar_.gameObject.SetActive(true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,5);
				break;
			case ClassType.SecretaryCloth:
				var assistantJersey = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
                qualityAvatar_.gameObject.SetActive(true);
				debirsAvatar_.gameObject.SetActive(false);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,5);
				itemImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistantJersey.badgeId);
				break;
			case ClassType.SecretaryFashionCloth:
				// Unlike the other clothing types, this item's own qualityId picks the frame.
				var assistantJerseyFashion = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
				qualityAvatar_.gameObject.SetActive(true);
				debirsAvatar_.gameObject.SetActive(false);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,assistantJerseyFashion.qualityId);
				itemImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(assistantJerseyFashion.badgeId);
				break;
		default:
                // Other types only set the picture; the quality and debris frames stay as the
                // prefab or an earlier call left them.
                itemImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type);
                break;
        }
        

    }
}
