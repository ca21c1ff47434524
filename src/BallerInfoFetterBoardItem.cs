/*
 * Shows one fetter row: its name, partner cards, bonus text, and a level-up button with a red dot.
 * loadData stores the card and fetter, then calls reload and setCardFetterValue, and hides the
 * button for rented cards or when flagOfIsFetter is false. reload gathers usable items, builds the
 * bonus text through getServerFetterAttribute and uses the values it collected to decide whether
 * the button looks active. levelUpButton_click repeats those checks with messages before it opens
 * CardFetterLevelUpBoard.
 */
using IFix.Core;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallerInfoFetterBoardItem : MonoBehaviour
{

	[SerializeField]
	protected Image fetterImage_;


	[SerializeField]
	protected Text fetterName_;


	[SerializeField]
	protected Text fetterSkill_;

	[SerializeField]
	protected RectTransform fetterContent_;

	[SerializeField]
	protected Button levelUpButton_;

	[SerializeField]
	protected Image redPoint_;



	Item[] items_;


	private Card card_;

	private CardFetterAllInfo cardFetterAllInfo_;
	
	/// <summary>
	/// Set by reload; true when any collected server bonus differs from maxValue or when none was
	/// collected.
	/// </summary>
	private bool b_isNotMax_;
	
	List<int> fetterAttributes =new List<int>();
	
	
	int maxValue = 120;

	/// <summary>
	/// Read by index alongside CardBase.AttributeNames, so the two arrays need the same order, and
	/// this one needs at least as many entries.
	/// </summary>
	static public readonly string[] AttributeFriendlyNames = new string[] { "体力", "速度", "头球", "力量", "射术", "传球", "盘带", "拦截", "对抗", "抢断", "防空", "扑救" };


	void Start()
	{
		levelUpButton_.onClick.AddListener(levelUpButton_click);
	}


	public	void	reload()
	{

		if(redPoint_.gameObject.activeSelf)
		{
			redPoint_.gameObject.SetActive(false);

		}


		// Keeps only FetterLevelUpDebris items with a positive count whose id matches one of the
		// fetter's three item slots or is 99999.
		items_ = GM.current.playerClub.items.Where((a) => {
					return (cardFetterAllInfo_.cardFetter.getCardFetterItem1(a.id )|| cardFetterAllInfo_.cardFetter.getCardFetterItem2(a.id )|| cardFetterAllInfo_.cardFetter.getCardFetterItem3(a.id ) || a.id == 99999) && (a.type == ClassType.FetterLevelUpDebris) ;
				}).Where((a)=>{ return   a.number > 0;}).ToArray();

		string str = "";

		for(int i=0,j= CardBase.AttributeNames.Length;i<j;i++)
		{
			
			int value1 =  getServerFetterAttribute(CardBase.AttributeNames[ i ]);

			if(value1 != 0)
			{
				// Only nonzero bonuses are listed; a value of 5 adds a line with the friendly name
				// and a yellow "+5%".
				str += string.Format("{0}:<color=yellow>+{1}%</color>\n",AttributeFriendlyNames[i],value1);

			}
		}

		// This must run after the loop above, which fills fetterAttributes. For example, [120,120]
		// gives false and [120,80] gives true.
		b_isNotMax_ = false;

		for (int i = 0,j= fetterAttributes.ToArray().Length; i < j; i++) {

			
			if(fetterAttributes[ i ] != maxValue)
			{
				b_isNotMax_ = true;
				break;
			}
		}

		
		if(fetterAttributes.Count == 0)
		{
			b_isNotMax_ = true;
		}

		// Cleared here so the next reload starts from an empty list.
		fetterAttributes.Clear();
		
		// The button is dimmed and the red dot hidden when there are no items, the fetter is
		// inactive, it is at maximum with server attributes, or the only item is 99999 with fewer
		// than 2.
		if(				items_.Length == 0
							||	cardFetterAllInfo_.flagOfIsOnFetter == false
							||	(
										b_isNotMax_ != true
										&&	cardFetterAllInfo_.cardFetterServerAttribute != null
								)
							||
							(
								items_.Length == 1
									&&	items_[0].id == 99999
									&&	items_[0].number < 2

							)


		)
		{
			if(redPoint_.gameObject.activeSelf)
			{
				redPoint_.gameObject.SetActive(false);

			}

			levelUpButton_.GetComponent<Image>().color = Color.black;
			
			
		}
		else
		{
			if(redPoint_.gameObject.activeSelf == false)
			{
				redPoint_.gameObject.SetActive(true);

			}
			levelUpButton_.GetComponent<Image>().color = Color.white;
			

		}


		fetterSkill_.text = str;
		fetterSkill_.gameObject.SetActive(true);
		
	}


	public	void	loadData(Card card,CardFetterAllInfo	cardFetterAllInfo,bool flagOfIsFetter)
	{
		
		card_ = card;
		
		cardFetterAllInfo_ = cardFetterAllInfo;
		
		fetterImage_.color = Color.white;

		fetterName_.text = cardFetterAllInfo.cardFetter.name;
     
		fetterName_.gameObject.SetActive(true);

		reload();


		// Requires cardIsOnFetter to have at least three entries, one for each partner group.
		setCardFetterValue(cardFetterAllInfo.cardFetter,fetterContent_,cardFetterAllInfo.cardIsOnFetter);

		if(flagOfIsFetter == false)
		{
			levelUpButton_.gameObject.SetActive(false);
			redPoint_.gameObject.SetActive(false);

		}

		if(GM.current.playerClub.isRentCardId(card_.id))
		{
			levelUpButton_.gameObject.SetActive(false);
			redPoint_.gameObject.SetActive(false);

		}
	}

	
	public void setCardFetterValue(CardFetter cardFetter,RectTransform rectTransform,bool[] flagOfIsFetter)
	{
		
		UIExtend.CCRemoveAllChildren(rectTransform);
		
		
		// A group for which getCardFetterItemN returns true for this card's normal id is skipped,
		// and only the first id of each other group is shown.
		int id = GM.current.playerClub.GetNormalIdByCardId(card_.id);

		if(cardFetter.getCardFetterItem1(id) == false)
		{
			if(cardFetter.cardGroupId1[ 0 ] != 0)
			{
				Card	card = CCEntityFactory.create<Card>(cardFetter.cardGroupId1[ 0 ]);

				CMM.current. ui.show<CardFetterItem>(rectTransform).loadData(card,flagOfIsFetter[ 0 ]);
				
			}

		}

		if(cardFetter.getCardFetterItem2(id) == false)
		{
			if(cardFetter.cardGroupId2[ 0 ] != 0)
			{

				Card	card = CCEntityFactory.create<Card>(cardFetter.cardGroupId2[ 0 ]);

				CMM.current. ui.show<CardFetterItem>(rectTransform).loadData(card,flagOfIsFetter[ 1 ]);
			}

		}

		if(cardFetter.getCardFetterItem3(id) == false)
		{
			if(cardFetter.cardGroupId3[ 0 ] != 0)
			{

				Card	card = CCEntityFactory.create<Card>(cardFetter.cardGroupId3[ 0 ]);
				
				CMM.current. ui.show<CardFetterItem>(rectTransform).loadData(card,flagOfIsFetter[ 2 ]);
			}

		}


	}

	/// <summary>
	/// Re-reads the current entry for this fetterId from card_ so values stay up to date. Without
	/// server attributes it returns the floored base value. Otherwise it records the floored server
	/// value, when nonzero, in fetterAttributes and returns floor(server + base); for example,
	/// server 3.0 and base 2.5 gives 3 recorded and 5 returned.
	/// </summary>
	private int getServerFetterAttribute(string propName)
	{
		for( int i=0;i<card_.cardFetterAllInfo.Length;i++ )
		{
			if( card_.cardFetterAllInfo[ i ].fetterId == cardFetterAllInfo_.fetterId )
			{
				cardFetterAllInfo_=  card_.cardFetterAllInfo[ i ];
			}
		}

		if(cardFetterAllInfo_ == null)
		{
			return 0;
		}

		if(cardFetterAllInfo_.cardFetterServerAttribute == null)
		{
			return (int)Mathf.Floor(cardFetterAllInfo_.cardFetter.getValue<float>(propName));
		}
		
		int value = 	(int)Mathf.Floor(cardFetterAllInfo_.cardFetterServerAttribute.getValue<float>(propName));


		if (value != 0) {
			fetterAttributes.Add (value);
		}
	
		return (int)Mathf.Floor(value+cardFetterAllInfo_.cardFetter.getValue<float>(propName));
	}



	void levelUpButton_click()
	{
		// These checks mirror reload's dimming conditions, so each dimmed case shows its own
		// message instead of opening the board.
		if(cardFetterAllInfo_.flagOfIsOnFetter == false)
		{
			CMM.current. ui.showSingletonMessage(l.localize("默契激活后才可使用默契卡升级!") ,1.5f);
			return;
		}

		if(items_.Length == 0)
		{
			CMM.current. ui.showSingletonMessage(l.localize("默契卡可在神秘、豪门商店处获取!") ,1.5f);
			return;

		}

		else if(items_.Length == 1
				&&	items_[0].id == 99999
				&&	items_[0].number < 2

		)
		{
			CMM.current. ui.showSingletonMessage(l.localize("默契卡可在神秘、豪门商店处获取!") ,1.5f);
			return;
		}

		if(b_isNotMax_ == false && cardFetterAllInfo_.cardFetterServerAttribute != null)
		{
			CMM.current. ui.showSingletonMessage(l.localize("默契已升至满级!") ,1.5f);
			return;
		}

		// The board opens under the nearest BallerInfoBoard ancestor; without one, the click does
		// nothing.
		BallerInfoBoard	a =UIExtend.CCFindInParents<BallerInfoBoard>(base.transform);

		if(a!= null)
		{
			CMM.current. ui.show<CardFetterLevelUpBoard>(a.transform).loadData(card_,cardFetterAllInfo_);
		}

	}

}
