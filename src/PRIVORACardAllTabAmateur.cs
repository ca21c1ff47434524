/*
 * Supplies the amateur tab of the collection view, narrowing cards to the Amateur ability level
 * and items and coach skills to quality 2. For items and coach skills, allCardsLength counts by
 * calling getItems and getCoachSkills. For cards, it filters the cached card set into
 * selectedCards. currentCardsLength reads selectedCards, so its count is only non-zero after
 * allCardsLength has run through its card branch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PRIVORACardAllTabAmateur : PRIVORATabButton,DFCICardAllData
{
		//卡牌列表
		private PRIVORACard[] allCards;
		
		private PRIVORACard[] selectedCards;

		public PRIVORACard[] getCards()
		{
			return PRIVORAEntityFactory.createBySource<PRIVORACard>().Where(a=>a.displayLevelLimit==1 && a.FIFAAbilityEnumValue==DFCFIFAAbilityEnum.Amateur).OrderByDescending(a=>a.FIFAAbility).ToArray();
		}

		public PRIVORAItem[] getItems()
		{
			// Stays null for channels other than the three item channels; these results are not
			// sorted.
			PRIVORAItem[] items=null;
			PRIVORACardAllChannel cardAllChannel=DFCGM.current.PRIVORAPlayerClub.cardAllChannel;
			switch (cardAllChannel) {
			case PRIVORACardAllChannel.ToggleArmor:
				items= PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>().Where(a=>a.qualityId==2).ToArray();
				break;
			case PRIVORACardAllChannel.ToggleProp:
				items= PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>().Where(a=>a.qualityId==2).ToArray();
				break;
			case PRIVORACardAllChannel.ToggleSkillBook:
				items= PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>().Where(a=>a.qualityId==2).ToArray();
				break;
			}
			return items;
		}

		public PRIVORACardSkill[] getCoachSkills()
		{
			return PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a=>a.qualityId==2).ToArray();
		}

		/*所有卡牌数*/
		public int allCardsLength()
		{
			switch (DFCGM.current.PRIVORAPlayerClub.cardAllChannel) {
			case PRIVORACardAllChannel.ToggleArmor:
			case PRIVORACardAllChannel.ToggleProp:
			case PRIVORACardAllChannel.ToggleSkillBook:
				// These are exactly the channels getItems fills, so the array is never null here.
				return getItems().Length;
			case PRIVORACardAllChannel.ToggleCoachSkill:
				return getCoachSkills().Length;
			}
			// The card channel, and any channel not listed above, fall through to the card count.
			if(allCards==null)
			{
				allCards=PRIVORAEntityFactory.createBySource<PRIVORACard>();
			}
			selectedCards=allCards.Where(a=>a.displayLevelLimit==1 && a.FIFAAbilityEnumValue==DFCFIFAAbilityEnum.Amateur).ToArray();
			return selectedCards.Length;
		}

		/*当前拥有卡牌数*/
		public int currentCardsLength()
		{
			int index = 0;
			// Each selected card counts once if any owned entry has its id, because the break
			// stops further matches. For example, 3 selected cards with two owned entries for one
			// of them gives 1.
			if (selectedCards != null) {
				for (int index1 = 0; index1 < selectedCards.Length; index1++) {
					PRIVORACard privoRaCard = selectedCards [index1];
					for(int index2=0;index2<DFCGM.current.PRIVORAPlayerClub.totalCards.Length;index2++)
					{
						PRIVORATotalCards privoRaPlayerCardEntity=DFCGM.current.PRIVORAPlayerClub.totalCards[index2];
						if(privoRaCard.id==privoRaPlayerCardEntity.cardId){
							index++;
							break;
						}
					}
				}
			}
			return index;
		}

		/*组合ID*/
		public PRIVORAComposeEnum currentComposeId()
		{
			return PRIVORAComposeEnum.None;
		}

		/*显示卡牌排序*/
		public int showSelect()
		{
			return 4;
		}

		/*显示卡牌名称*/
		public string showSelectName()
		{
			return "全部";
		}
}
