/*
 * Fills a result reward cell from a lineup item on top of the base class's load, toggling the
 * count label, the card art and the changed-card marker according to the item's type.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACommonResultRewardCell : PRIVORALineupItemBase {
	[SerializeField]
	protected Text numberText_;
	[SerializeField]
	protected Image cardImg;
	[SerializeField]
	protected Image cardAcatarImg;
	[SerializeField]
	protected GameObject changeCardImage_;

	public void loadData(PRIVORALineupItem itemGroup) {

		base.loadData (itemGroup);

		// The count text is still written below even when this label is hidden, so the label holds
		// a value for every item.
		numberText_.gameObject.SetActive (itemGroup.itemType == PRIVORAClassType.PRIVORACoreGameProp);

		numberText_.text = itemGroup.itemUseNum.ToString ();

		// A card id of zero or less hides both card images; otherwise the card sprite comes from
		// the card's resId and the second image from its ability enum value.
		if (itemGroup.cardId > 0) {

			cardImg.gameObject.SetActive (true);
			cardAcatarImg.gameObject.SetActive (true);

			PRIVORACard currentCardEntity = PRIVORAEntityFactory.create<PRIVORACard>(itemGroup.cardId);
			cardImg.sprite = CMM.current.ui.createSprite (PRIVORAClassType.Card, currentCardEntity.resId);
			cardAcatarImg.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, (int)currentCardEntity.FIFAAbilityEnumValue);		
		} else {
			cardImg.gameObject.SetActive (false);
			cardAcatarImg.gameObject.SetActive (false);
		}


		if (itemGroup.itemType == PRIVORAClassType.PRIVORACoreGameProp && itemGroup.propType == 10) {
			PRIVORACoreGameProp coreGameProp = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(itemGroup.itemId);

			PRIVORACard oldCard = PRIVORAEntityFactory.create<PRIVORACard>(coreGameProp.transferCard);			
			// This runs after base.loadData, so this sprite replaces anything the base load put on
			// itemAvatar_.
			itemAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.Card, oldCard.resId);

			changeCardImage_.SetActive (true);
		}
	}

}
