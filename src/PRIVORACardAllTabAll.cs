/*
 * Supplies the "all" tab of the card collection view. Each query method reads the club's current
 * channel or the entity factory and returns the filtered, sorted list or count for that channel.
 * allCardsLength loads the full card set once and refreshes selectedCards on every card-channel
 * call, while the other queries build fresh arrays each time. The remaining members return fixed
 * values for this tab.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PRIVORACardAllTabAll : PRIVORATabButton,DFCICardAllData
{
	//卡牌列表

	private PRIVORACard[] allCards;
		
		
		private PRIVORACard[] selectedCards;

		public PRIVORACard[] getCards()
		{
			// Keeps cards with displayLevelLimit 1 whose ability enum, read as an int, is 4 or
			// more, with the strongest FIFAAbility first.
			return PRIVORAEntityFactory.createBySource<PRIVORACard>().Where(a=>a.displayLevelLimit==1 && (int)a.FIFAAbilityEnumValue>=4).OrderByDescending(a=>a.FIFAAbility).ToArray();
		}

		public PRIVORAItem[] getItems()
		{
			// Stays null for the card and coach-skill channels, because only the three item
			// channels are handled.
			PRIVORAItem[] items=null;
			PRIVORACardAllChannel cardAllChannel=DFCGM.current.PRIVORAPlayerClub.cardAllChannel;
			switch (cardAllChannel) {
			case PRIVORACardAllChannel.ToggleArmor:
				// Only shown items above quality 2 are kept, highest quality first; the prop and
				// skill-book branches apply the same rule.
				items= PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>().Where(a=>a.isShow==1 && a.qualityId>2).OrderByDescending(a=>a.qualityId).ToArray();
				break;
			case PRIVORACardAllChannel.ToggleProp:
				items= PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>().Where(a=>a.isShow==1 && a.qualityId>2).OrderByDescending(a=>a.qualityId).ToArray();
				break;
			case PRIVORACardAllChannel.ToggleSkillBook:
				items= PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>().Where(a=>a.isShow==1 && a.qualityId>2).OrderByDescending(a=>a.qualityId).ToArray();
				break;
			}
			return items;
		}

		public PRIVORACardSkill[] getCoachSkills()
		{
			return PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a=>a.qualityId>0).OrderByDescending(a=>a.qualityId).ToArray();
		}

		/*所有卡牌数*/
		public int allCardsLength()
		{
			int length=0;
			PRIVORACardAllChannel cardAllChannel=DFCGM.current.PRIVORAPlayerClub.cardAllChannel;
			switch (cardAllChannel) {
			case PRIVORACardAllChannel.ToggleCard:
				// The full card set is loaded on the first call and reused; later calls only
				// re-filter it.
				if(allCards==null)
				{
					allCards=PRIVORAEntityFactory.createBySource<PRIVORACard>();
				}
				selectedCards=allCards.Where(a=>a.displayLevelLimit==1).ToArray();
				length=selectedCards.Length;
				break;
			case PRIVORACardAllChannel.ToggleArmor:
				 // Item and coach-skill counts are rebuilt from the factory on every call.
				 length= PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>().Where(a=>a.qualityId>2).OrderByDescending(a=>a.qualityId).ToArray().Length;
				break;
			case PRIVORACardAllChannel.ToggleProp:
				 length= PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>().Where(a=>a.qualityId>2).OrderByDescending(a=>a.qualityId).ToArray().Length;
				break;
			case PRIVORACardAllChannel.ToggleSkillBook:
				 length= PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>().Where(a=>a.qualityId>2).OrderByDescending(a=>a.qualityId).ToArray().Length;
				break;
			case PRIVORACardAllChannel.ToggleCoachSkill:
				length= PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a=>a.qualityId>0).OrderByDescending(a=>a.qualityId).ToArray().Length;
				break;
			}
			// Any channel not matched above leaves the count at 0.
			return length;
		}

		/*当前拥有卡牌数*/
		public int currentCardsLength()
		{
			// Counts every owned card entry, not just those passing this tab's filters.
			return DFCGM.current.PRIVORAPlayerClub.totalCards.Length;
		}

		/*组合ID*/
		public PRIVORAComposeEnum currentComposeId()
		{
			return PRIVORAComposeEnum.None;
		}

		/*显示卡牌排序*/
		public int showSelect()
		{
			return 0;
		}

		/*显示卡牌名称*/
		public string showSelectName()
		{
			return "全部";
		}
}
