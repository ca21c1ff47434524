/*
 * CardBase holds one football card's table columns and server-sent fields, and works out the
 * card's effective attribute values. getAttribute combines the base column with the per-level
 * factor, the steps row and the star row. getAttributeSum then adds worn armor, bonds (fetters),
 * the captain's skill, lent cards' captain skills, three manager jersey sources, the formation,
 * the draw-lot buff and the card's own skills, some as a percent multiplier and some as flat
 * values. Most bonus sources are lazily cached properties that re-read ids from
 * GM.current.playerClub and reload their table row when the id changes. Reading a jersey or lot
 * property also re-parses its comma-separated effectValue into the id arrays that the matching
 * getAttribute... method then checks. The MoQi and ZhanShu variants count fewer sources, and the
 * ...ByFormation methods scale results by a position-cut matrix and by match-type multipliers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using LitJson;

/// <summary>
/// getValue&lt;T&gt;(name) is called on this card and on table rows with names built at run time,
/// such as "fetter"+(i+1), "skillId"+i or "armorId"+index. Those strings must keep matching the
/// field names declared here.
/// </summary>
[System.Serializable]
public class CardBase:BaseTipData
{
  /************************卡片位置属性*************************/
	//位置标识
	public int[] assistantNeedAllPosIds;
    /// <summary>
    /// Within this class only the private parsers further down write these four arrays, from the
    /// effectValue of the normal or fashion jersey property. They stay unchanged until such a
    /// property with a CardPosition or Country effect type is read.
    /// </summary>
    public int[] assistantFashionNeedAllPosIds;
	//国家标识
	public int[] assistantNeedAllCountryIds;
    public int[] assistantFashionNeedAllCountryIds;
    /************************卡片位置属性*************************/

	[NonSerialized]
	private AssistantJerseyProperty
		GuildPropertyValue_;

    /// <summary>
    /// Holds the guild buff id last used to load GuildPropertyValue_. When newGuildBuffId returns a
    /// different id, the guild property is reloaded.
    /// </summary>
    private int oldGuildBuffId;

	[NonSerialized]
	private AssistantJerseyProperty
		propertyValue_;
	
	[NonSerialized]
	private AssistantJerseyPropertyFashion
		propertyFashionValue_;
	/// <summary>
	/// Holds the cloth ids last used to load propertyValue_ and propertyFashionValue_. A change in
	/// the matching new... id forces a reload.
	/// </summary>
	private int oldSecretaryClothId;
	private int oldSecretaryFashionClothId;
	/************************卡片阵型属性*************************/
	//所有阵型ID
	[NonSerialized]
	private FormationProperty[] formationPropertyValues_;
	//阵型所需国家标识
	public int[] formationNeedAllCountryIds;
	//阵型所需位置标识
	public int[] formationNeedAllCardPosIds;
	//阵型所需阵型位置标识
	public int[] formationNeedAllLineupPosIds;
	//阵型所需卡片标识
	public int[] formationNeedAllCardIds;
	
	//阵型属性对比
	private List<int> formationNeedAllCountryIdsList=new List<int>();
	/// <summary>
	/// Scratch lists that formationProperty fills on every read. Their contents are copied into the
	/// public formationNeedAll... arrays, and the lists are then cleared so the next read starts
	/// empty.
	/// </summary>
	private List<int> formationNeedAllCardPosIdsList=new List<int>();
	private List<int> formationNeedAllLineupPosIdsList=new List<int>();
	private List<int> formationNeedAllCardIdsList=new List<int>();
	
	//抽签所需位置标识
	public int[] lotNeedAllPosIds;
	//抽签所需国家标识
	public int[] lotNeedAllCountryIds;

	/************************卡片抽签属性*************************/
	
	[NonSerialized]
	private DrawLotsProperty drawLotsProperty_;
	/// <summary>
	/// Holds the lot property id last loaded into drawLotsProperty_, or 9999 when the club has no
	/// lot buff.
	/// </summary>
	private int oldLotId;
	
	[NonSerialized]
	private CardCountry cardCountry_;
	[NonSerialized]
	private CardClub cardClub_;

	[NonSerialized]
	private CardLeague league_;

	/// <summary>
	/// Created from countryId on first read and cached, so a later change to countryId does not
	/// refresh it.
	/// </summary>
	[CCIgnore]
	public CardCountry country{
    get{
      if (cardCountry_ == null){
        cardCountry_=CCEntityFactory.create<CardCountry>(countryId);
      }
      return cardCountry_;
    }
  }
  
	[CCIgnore]
	public CardClub club{
    get{
      if (cardClub_ == null){
				// A card with no club (cardClubId 0) gets an empty CardClub instead of a table
				// lookup, and that object is cached like a real one.
				if (cardClubId == 0){
					cardClub_ = new CardClub ();
					return cardClub_;
				}
        cardClub_=CCEntityFactory.create<CardClub>(cardClubId);
      }
      return cardClub_;
    }
  }

	[CCTableCol]
  public int resId;

	[CCIgnore]
	public CardLeague league{
    get{
      // Created lazily from cardLeagueId once, the same way as country.
      if (league_ == null){
        league_=CCEntityFactory.create<CardLeague>(cardLeagueId);
      }
      return league_;
    }
  }

  [CCTableCol]
	public int countryId;

	[CCTableCol]
	public int cardClubId;

	[CCTableCol(false)]
	public int composeId;

	[CCTableCol(false)]
	public int composeYear;

	/// <summary>
	/// The twelve base attributes, from energy to kickOff. Their names match AttributeNames, and
	/// getAttribute reads them back by name through getValue&lt;int&gt;.
	/// </summary>
	[CCTableCol(false)]
	public int energy{
    get;set;
  }

	[CCTableCol(false)]
	public int speed{
    get;set;
  }

	[CCTableCol(false)]
	public int header{
    get;set;
  }

	[CCTableCol(false)]
	public int shootStrength{
    get;set;
  }

	[CCTableCol(false)]
	public int shoot{
    get;set;
  }

	[CCTableCol(false)]
	public int passBall{
    get;set;
  }


	[CCTableCol(false)]
	public int dribbling{
    get;set;
  }

	[CCTableCol(false)]
	public int spot{
    get;set;
  }

	[CCTableCol(false)]
	public int compete{
    get;set;
  }

	[CCTableCol(false)]
	public int tackle{
    get;set;
  }

	[CCTableCol(false)]
	public int catchSaves{
    get;set;
  }
  
	[CCTableCol(false)]
	public int kickOff{
    get;set;
  }
  
	[CCTableCol]
	public int cardLeagueId;

	[CCIgnore]
	public bool isGotCard{
    // Scans the club's totalCards for an entry with this card's id. Only a true result is cached:
    // once found it stays true, while a false result rescans the list on every read.
    get{
      if (!isGotCard_){
        for (int i = 0, cnt = GM.current.playerClub.totalCards.Length; i < cnt; i++){
          if (GM.current.playerClub.totalCards[i].cardId == this.id){
            isGotCard_ = true;
            break;
          }
        }
      }
      return isGotCard_;
    }
  }

	[CCIgnore]
	public bool isAllStarRedPoint{
    // True when any entry in totalCards is in the AlreadyGet state, whatever its card id. A true
    // result is cached the same way as isGotCard.
    get{
      if (!isAllStarRedPoint_){
        for (int i = 0, cnt = GM.current.playerClub.totalCards.Length; i < cnt; i++){
          if (GM.current.playerClub.totalCards[i].state == TotalAllCardsGetDiamond.AlreadyGet){
            isAllStarRedPoint_ = true;
            break;
          }
        }
      }
      return isAllStarRedPoint_;
    }
  }

	private bool isGotCard_;

	private bool isAllStarRedPoint_;

	/// <summary>
	/// The three playing positions. footballerPosition2 and footballerPosition3 are 0 when unused,
	/// which allPostionName and the position-cut methods check. A position's int value minus 1 is a
	/// column index into the position-cut matrix.
	/// </summary>
	[CCTableCol]
	public CardPostion footballerPosition1;

	[CCTableCol]
	public CardPostion footballerPosition2;
  
	[CCTableCol]
	public CardPostion footballerPosition3;

	[CCTableCol]
	public int skillId1;

	/// <summary>
	/// Skill levels start at -99. getAttributeSum skips a skill whose level is not above 0, and
	/// skill 1 is never read by the attribute sums.
	/// </summary>
	[CCAsyncResponse]
	[CCTableCol(false)]
	public int skillLevel1 = -99;

	[CCTableCol]
	public int skillId2;

	[CCAsyncResponse]
	[CCTableCol(false)]
	public int skillLevel2 = -99;
  
	[CCTableCol]
	public int skillId3;

	[CCTableCol(false)]
	[CCAsyncResponse]
	public int skillLevel3 = -99;
  
	[CCTableCol]
	public int skillId4;
  
	[CCAsyncResponse]
	[CCTableCol(false)]
	public int skillLevel4 = -99;  
  
	[CCAsyncResponse]
	public int skillLevel5;

	/// <summary>
	/// Bond slot ids, read by cardFetterAllInfo as "fetter1" to "fetter6". A value of 0 marks an
	/// empty slot that the bond methods skip.
	/// </summary>
	[CCTableCol(false)]
	public int fetter1;

	[CCTableCol(false)]
	public int fetter2;

	[CCTableCol(false)]
	public int fetter3;

	[CCTableCol(false)]
	public int fetter4;

	[CCTableCol(false)]
	public int fetter5;

	[CCTableCol(false)]
	public int fetter6;

	[CCTableCol]
	public int captainSkill;
  
	/// <summary>
	/// A negative skillAbility, including the initial -99, is counted as 0 in every ability value.
	/// </summary>
	[CCTableCol(false)]
	[CCAsyncResponse]
	public int skillAbility = -99;

	/// <summary>
	/// Server-side extras for the bonds, matched to the six slots by fetterId. getAttributeFetter
	/// adds them only to percent bonds.
	/// </summary>
	[NonSerialized]
	[CCAsyncResponse]
	[CCTableCol(false)]
	public CardFetterServerAttribute[] cardFetterServerAttributes;

	[NonSerialized]
	private CardFetterAllInfo[] cardFetterAllInfo_;

	/************************************/
	/*请勿添加数据到CardBase/CardServer类,*/
	/*CardServer类不可添加数据,          */
	/*如要添加请问过各端同学			 */
	/************************************/

	[CCTableCol]
	public int FIFAAbility;

	[CCTableCol(false)]
	public string godModel;

	[CCTableCol(false)]
	public string sound;

	/// <summary>
	/// A value of 0 means the tier has not been computed, so FIFAAbilityEnumValue recomputes it
	/// until a nonzero tier is stored.
	/// </summary>
	private FIFAAbilityEnum FIFAAbilityEnumValue_;

	[CCIgnore]
	public FIFAAbilityEnum FIFAAbilityEnumValue{
		get{
			// The tier comes from the thresholds in CardFIFAAbility row 1. For example, with
			// level1=60 and level2=70, an ability of 65 gives Normal and 70 gives Star. Once
			// stored, the tier does not follow later changes to FIFAAbility.
			if (FIFAAbilityEnumValue_ == 0){
				CardFIFAAbility fifaAbility = CCEntityFactory.create<CardFIFAAbility>(1);
				if (FIFAAbility < fifaAbility.level1){
					FIFAAbilityEnumValue_ = FIFAAbilityEnum.Amateur;
				}else if (FIFAAbility >= fifaAbility.level1 && FIFAAbility < fifaAbility.level2){
					FIFAAbilityEnumValue_ = FIFAAbilityEnum.Normal;
				}else if (FIFAAbility >= fifaAbility.level2 && FIFAAbility < fifaAbility.level3){
					FIFAAbilityEnumValue_ = FIFAAbilityEnum.Star;
				}else if (FIFAAbility >= fifaAbility.level3 && FIFAAbility < fifaAbility.level4){
					FIFAAbilityEnumValue_ = FIFAAbilityEnum.Master;
				}else if (FIFAAbility >= fifaAbility.level4 && FIFAAbility < fifaAbility.level5){
					FIFAAbilityEnumValue_ = FIFAAbilityEnum.Legend;
				}else if (FIFAAbility >= fifaAbility.level5 && FIFAAbility < fifaAbility.level6){
					FIFAAbilityEnumValue_ = FIFAAbilityEnum.DiamondCard;
				}else if (FIFAAbility >= fifaAbility.level6){
					FIFAAbilityEnumValue_ = FIFAAbilityEnum.GodCard;
				}
			}
			return FIFAAbilityEnumValue_;
		}
	}

	[CCTableCol]
	public int stepsArmorTypeId;

	/// <summary>
	/// Starts at -99. Reading cardStepsAttribute replaces that with 1, and calArmor looks up its
	/// armor row by this value.
	/// </summary>
	[CCAsyncResponse]
	public int steps = -99;

	[NonSerialized]
	private Armor[] armors_;

	[NonSerialized]
	private CardStepsArmor stepsArmor_;

	[NonSerialized]
	private CardStepsArmor[] cardStepsArmors_;

	[NonSerialized]
	private Armor armor_;

	[NonSerialized]
	private Armor[] allArmors_;

	/// <summary>
	/// Set only by calArmor and read by getAttributeArmor. While it is null, getAttributeArmor
	/// returns 0.
	/// </summary>
	[NonSerialized]
	public Armor[] armors;

	[NonSerialized]
	private List<Armor> list_ = new List<Armor>();

	/// <summary>
	/// Accumulator shared by calls to getAttributeArmor. It is reset to 0 before each call returns.
	/// </summary>
	private float currentValue;

	private int returnValue;

	/// <summary>
	/// Slots are 1-based, so index 1 compares the card's armorId1 field with the armor's id. The
	/// armor counts as worn only when the ids are equal.
	/// </summary>
	public bool isWearing(Armor armor, int index){
    return getValue<int>("armorId"+index)==armor.id;
  }

	/// <summary>
	/// Finds the CardStepsArmor row for stepsArmorTypeId and the current steps, then resolves its
	/// position1 to position6 armor ids into Armor rows in slot order. The result goes to armors.
	/// Call this again after steps or the worn armor ids change, because getAttributeArmor only
	/// reads the stored array.
	/// </summary>
	public void calArmor(){
    
    // list_ is a field reused across calls. Clearing it keeps each call's array at six entries
    // instead of growing it.
    list_.Clear();
    
    //判读当前装备系列是否为已经加载的系列或等级是否相同
    if (stepsArmor_ == null || stepsArmor_.steps != steps){
      //获取当前身份装备的装备系列
      //获取装备系列是否为空
      if (cardStepsArmors_ == null){
        // The steps-armor table is loaded on first need and cached for this card.
        cardStepsArmors_ = CCEntityFactory.createBySource<CardStepsArmor>();
      }
      
      // The first row with this type id and steps wins. If no row matches, stepsArmor_ keeps
      // whatever it held before.
      for (int i = 0, cnt = cardStepsArmors_.Length; i < cnt; i++){
        if (cardStepsArmors_[i].typeId == stepsArmorTypeId && cardStepsArmors_[i].steps==steps){
          stepsArmor_ = cardStepsArmors_[i];
          break;
        }
      }
      
      //加入
      if (stepsArmor_ != null){
        // Six slots, i = 1..6. Each pass adds exactly one entry to list_, so the array built from
        // it keeps the slot order that isWearing relies on.
        for (int i = 1; i < 7; i++){
          if (allArmors_ == null){
            allArmors_ = CCEntityFactory.createBySource<Armor>();
          }
          
          for (int j = 0, cnt = allArmors_.Length; j < cnt; j++){
            if (allArmors_[j].id == stepsArmor_.getValue<int>("position"+i)){
              armor_ = allArmors_[j];
              break;
            }
          }
          
          list_.Add(armor_);
        }
        armors_=list_.ToArray();
      }
      
    }else if (stepsArmor_ != null){
      // The steps row is already cached and still valid, so only the armor list is rebuilt from
      // it.
      for (int i = 1; i < 7; i++){
        if (allArmors_ == null){
          allArmors_ = CCEntityFactory.createBySource<Armor>();
        }
        
        for (int j = 0, cnt = allArmors_.Length; j < cnt; j++){
          if (allArmors_[j].id == stepsArmor_.getValue<int>("position"+i)){
            armor_ = allArmors_[j];
            break;
          }
        }
        
        list_.Add(armor_);
      }
      armors_=list_.ToArray();
    }
    
    // After this line, entry i of armors is the armor for slot i+1. Only slots the card is wearing
    // get their enchantment data filled in. FirstOrDefault leaves that data null when no
    // Enchantment row has the armor's type and the slot's level.
    armors = armors_;
    // A worn armour takes the card's enchantment of its slot (enchantment1..6, enchantmentExp1..6).
    for (int i = 0; armors != null && i < armors.Length; i++){
      if (!isWearing(armors[i], i + 1)) continue;
      int level = getValue<int>("enchantment" + (i + 1));
      armors[i].enchantment = CCEntityFactory.createBySource<Enchantment>().FirstOrDefault(a => a.typeId == armors[i].enchantmentTypeId && a.level == level);
      armors[i].enchantmentAttribute = CCEntityFactory.createBySource<EnchantmentAttribute>().FirstOrDefault(a => a.typeId == armors[i].enchantmentAttributeTypeId && a.level == level);
      armors[i].enchantmentExp = getValue<int>("enchantmentExp" + (i + 1));
    }
  }

	/// <summary>
	/// Sums the named value over worn armors, adding each one's enchantment attribute when present,
	/// then truncates toward zero. For example, 3.6 from the armor plus 2.7 from its enchantment
	/// gives 6.
	/// </summary>
	public int getAttributeArmor(string propName){
		if (armors == null){
			return 0;
		}
		for (int i = 0, cnt = armors.Length; i < cnt; i++){
			if (isWearing(armors[i], i + 1)){
				currentValue += armors[i].getValue<float>(propName);
				if (armors[i].enchantmentAttribute != null){
					currentValue += armors[i].enchantmentAttribute.getValue<float>(propName);
				}
			}
		}
		returnValue = (int)currentValue;
		currentValue = 0;
		return returnValue;
	}

	/// <summary>
	/// Returns 0 in this class. Because the method is virtual, a derived class can supply
	/// free-armor values, which getAttributeSum adds to the base.
	/// </summary>
	public virtual int getAttributeFreeArmor(string propName){
		return 0;
	}

	/// <summary>
	/// Returns 0 here. getAttributeSum adds this value to both the percent sum and the flat sum.
	/// </summary>
	public virtual int getCardStateBuff(string propName){
		return 0;
	}

	/// <summary>
	/// Built on first read, or again when the club's refreshCardFetterInfo flag is set. The
	/// existing CardFetterAllInfo objects are reused, so their flagOfIsOnFetter and cardIsOnFetter
	/// survive a refresh. The flag is shared by the club and cleared here, so after it is set only
	/// the first card read rebuilds.
	/// </summary>
	public CardFetterAllInfo[] cardFetterAllInfo{
		get{
			if (cardFetterAllInfo_ == null || GM.current.playerClub.refreshCardFetterInfo){
				if (cardFetterAllInfo_ == null){
					cardFetterAllInfo_ = new CardFetterAllInfo[6];
				}
				if (cardFetterServerAttributes == null){
					// With no server data, this yields six null entries, which the matching loop
					// below skips.
					cardFetterServerAttributes = new CardFetterServerAttribute[6];
				}
				for (int i = 0; i < 6; i++){
					CardFetter cardFetter = null;
					int fetterId = getValue<int>("fetter" + (i + 1));
					if (fetterId != 0){
						cardFetter = CCEntityFactory.create<CardFetter>(fetterId);
					}
					if (cardFetterAllInfo_[i] == null){
						cardFetterAllInfo_[i] = new CardFetterAllInfo();
					}
					cardFetterAllInfo_[i].fetterId = fetterId;
					cardFetterAllInfo_[i].cardFetter = cardFetter;
					if (cardFetterServerAttributes != null){
						// When several server entries share a fetterId, the last one in the array
						// wins.
						for (int j = 0, cnt = cardFetterServerAttributes.Length; j < cnt; j++){
							if (cardFetterServerAttributes[j] != null && cardFetterServerAttributes[j].fetterId == fetterId){
								cardFetterAllInfo_[i].cardFetterServerAttribute = cardFetterServerAttributes[j];
							}
						}
					}
				}
				GM.current.playerClub.refreshCardFetterInfo = false;
			}
			return cardFetterAllInfo_;
		}
	}

	/// <summary>
	/// totalCards_ is only checked for null. Every nonempty slot is then marked active with all
	/// three members present.
	/// </summary>
	public void isOnTacticianFetterAll(TotalCards[] totalCards_){
		if (totalCards_ == null){
			return;
		}
		for (int i = 0, cnt = cardFetterAllInfo.Length; i < cnt; i++){
			if (cardFetterAllInfo[i].fetterId != 0){
				cardFetterAllInfo[i].flagOfIsOnFetter = true;
				cardFetterAllInfo[i].cardIsOnFetter = new bool[]{true, true, true};
			}
		}
	}

	/// <summary>
	/// Tells whether the given card's normal id is one of the three member items of any of this
	/// card's nonempty bonds.
	/// </summary>
	public bool isFetterCard(Card card_){
		if (card_ == null){
			return false;
		}
		int normalId = GM.current.playerClub.GetNormalIdByCardId(card_.id);
		for (int i = 0, cnt = cardFetterAllInfo.Length; i < cnt; i++){
			if (cardFetterAllInfo[i].fetterId != 0){
				CardFetter cardFetter = cardFetterAllInfo[i].cardFetter;
				if (cardFetter.getCardFetterItem1(normalId)){
					return true;
				}
				if (cardFetter.getCardFetterItem2(normalId)){
					return true;
				}
				if (cardFetter.getCardFetterItem3(normalId)){
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// AllCards recomputes every nonempty slot. AddCards recomputes only inactive slots, since
	/// added cards can only switch a slot on, and DeleteCards recomputes only active slots, since
	/// removed cards can only switch one off. When the club's sumFetter is set, fatterNumber rises
	/// by one for each active slot in AllCards or each newly active slot in AddCards, and falls by
	/// one for each slot that DeleteCards turns off.
	/// </summary>
	public void isOnFetterAll(TotalCards[] totalCards_, RefreshFetterType type = RefreshFetterType.AllCards){
		if (totalCards_ == null){
			return;
		}
		for (int i = 0, cnt = cardFetterAllInfo.Length; i < cnt; i++){
			if (cardFetterAllInfo[i].fetterId == 0){
				continue;
			}
			switch (type){
			case RefreshFetterType.AllCards:
				cardFetterAllInfo[i].flagOfIsOnFetter = false;
				// A fresh bool[3] is needed because isOnFetterResult records in it which members
				// it has found and never clears them.
				cardFetterAllInfo[i].cardIsOnFetter = new bool[3];
				cardFetterAllInfo[i].flagOfIsOnFetter = isOnFetterResult(totalCards_, cardFetterAllInfo[i].cardFetter, i);
				if (cardFetterAllInfo[i].flagOfIsOnFetter && GM.current.playerClub.sumFetter){
					GM.current.playerClub.fatterNumber += 1;
				}
				break;
			case RefreshFetterType.AddCards:
				if (!cardFetterAllInfo[i].flagOfIsOnFetter){
					cardFetterAllInfo[i].cardIsOnFetter = new bool[3];
					cardFetterAllInfo[i].flagOfIsOnFetter = isOnFetterResult(totalCards_, cardFetterAllInfo[i].cardFetter, i);
					if (cardFetterAllInfo[i].flagOfIsOnFetter && GM.current.playerClub.sumFetter){
						GM.current.playerClub.fatterNumber += 1;
					}
				}
				break;
			case RefreshFetterType.DeleteCards:
				if (cardFetterAllInfo[i].flagOfIsOnFetter){
					cardFetterAllInfo[i].flagOfIsOnFetter = false;
					cardFetterAllInfo[i].cardIsOnFetter = new bool[3];
					cardFetterAllInfo[i].flagOfIsOnFetter = isOnFetterResult(totalCards_, cardFetterAllInfo[i].cardFetter, i);
					if (!cardFetterAllInfo[i].flagOfIsOnFetter && GM.current.playerClub.sumFetter){
						GM.current.playerClub.fatterNumber--;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Walks the cards and marks each of the bond's three members the first time a card's normal id
	/// matches it. As soon as the count of found members equals fetterNumber, the result is true if
	/// this card is itself a member. For example, with fetterNumber 2 and cards matching item 1 and
	/// then item 2, the second card brings the count to 2. An empty card list returns false.
	/// </summary>
	private bool isOnFetterResult(TotalCards[] totalCards_, CardFetter cardFetter, int group){
		int matchCount = 0;
		bool[] isOn = cardFetterAllInfo[group].cardIsOnFetter;
		for (int i = 0, cnt = totalCards_.Length; i < cnt; i++){
			int normalId = GM.current.playerClub.GetNormalIdByCardId(totalCards_[i].cardId);
			if (cardFetter.getCardFetterItem1(normalId) && !isOn[0]){
				matchCount++;
				isOn[0] = true;
			}
			if (cardFetter.getCardFetterItem2(normalId) && !isOn[1]){
				matchCount++;
				isOn[1] = true;
			}
			if (cardFetter.getCardFetterItem3(normalId) && !isOn[2]){
				matchCount++;
				isOn[2] = true;
			}
			int selfNormalId = GM.current.playerClub.GetNormalIdByCardId(id);
			if (matchCount == cardFetter.fetterNumber){
				if (cardFetter.getCardFetterItem1(selfNormalId) || cardFetter.getCardFetterItem2(selfNormalId) || cardFetter.getCardFetterItem3(selfNormalId)){
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns a bond's value only when the bond's own attributeType equals the one requested. For
	/// Percent, the matched server attribute is added when present. A bond slot with no CardFetter
	/// gives 0.
	/// </summary>
	public float getAttributeFetter(string propName, CardFetterAllInfo cardFetterAllInfo, AttributeType attributeType){
		if (cardFetterAllInfo.cardFetter == null){
			return 0;
		}
		if (attributeType == AttributeType.Percent && cardFetterAllInfo.cardFetter.attributeType == attributeType){
			if (cardFetterAllInfo.cardFetterServerAttribute == null){
				return cardFetterAllInfo.cardFetter.getValue<float>(propName);
			}
			return cardFetterAllInfo.cardFetter.getValue<float>(propName) + cardFetterAllInfo.cardFetterServerAttribute.getValue<float>(propName);
		}
		if (cardFetterAllInfo.cardFetter.attributeType == attributeType){
			return cardFetterAllInfo.cardFetter.getValue<float>(propName);
		}
		return 0;
	}

	[CCTableCol]
	public int starTypeId;

	/// <summary>
	/// The star table is filtered by starTypeId once and cached, so a later change to starTypeId is
	/// not picked up.
	/// </summary>
	protected CardStar[] cardStars{
    get{
      if (cardStars_ == null){
        cardStars_ = CCEntityFactory.createBySource<CardStar>();
        cardStars_ = cardStars_.Where(a => a.typeId == starTypeId).ToArray();
      }
      return cardStars_;
    }
  }

	public CardStar cardStar{
    get{
      // Writes the default back to the field, so star becomes 1 the first time the card's star row
      // is read. The row is looked up again whenever star changes, and it is null if no row has
      // that star, a case getAttribute checks for.
      if (star == -99){
        star = 1;
      }
      if (cardStar_ == null || cardStar_.star != star){
        cardStar_=cardStars.FirstOrDefault(a => a.star == star);
      }
      return cardStar_;
    }
  }

  [NonSerialized]
  private CardStar[] cardStars_;

  [NonSerialized]
  private CardStar cardStar_;

	[CCTableCol]
	public int stepsAttributeTypeId;
	
	[CCAsyncResponse]
	public int level = -99;

	[CCAsyncResponse]
	public int star = -99;

	/// <summary>
	/// Static caches shared by every card. Each table is loaded once, the first time it is needed.
	/// </summary>
	private static CardAttributeFactor[] cardAttributeFactors_;

	private static GoldenRote[] goldenRotes_;

	public static CardAttributeFactor[] CardAttributeFactors{
    get{
      if (cardAttributeFactors_ == null){
        cardAttributeFactors_ = CCEntityFactory.createBySource<CardAttributeFactor>();
      }
      return cardAttributeFactors_;
    }
  }

  public static GoldenRote[] GoldenRotes{
    get{
      if (goldenRotes_ == null){
        goldenRotes_ = CCEntityFactory.createBySource<GoldenRote>();
      }
      return goldenRotes_;
    }
  }

	protected CardStepsAttribute[] cardStepsAttributes{
    get{
      if (cardStepsAttributes_ == null){
        cardStepsAttributes_ = CCEntityFactory.createBySource<CardStepsAttribute>();
        // A stepsAttributeTypeId of 0 keeps the whole table unfiltered. Otherwise the rows of that
        // type are kept, in id order.
        if (stepsAttributeTypeId != 0){
          cardStepsAttributes_ = cardStepsAttributes_.Where(a => a.typeId == stepsAttributeTypeId).OrderBy(a => a.id).ToArray();	
        }
        if (cardStepsAttributes_ == null){
          //防止未检查的数据没有卡牌等级属性表
          cardStepsAttributes_ = new CardStepsAttribute[0];
					Debug.LogWarning(string.Format("Card::cardStepsAttributes:stepsAttributeTypeId=={0} is not found!",stepsAttributeTypeId));
				}
      }
      return cardStepsAttributes_;
    }
  }
  
	public CardStepsAttribute cardStepsAttribute{
    get{
      // Like star, steps is written back as 1 the first time it is read. A missing row is replaced
      // by an empty CardStepsAttribute and a warning, so callers never get null.
      if (steps == -99){
        steps = 1;
      }
      if (cardStepsAttribute_ == null || cardStepsAttribute_.steps != steps){
        cardStepsAttribute_=cardStepsAttributes.FirstOrDefault(a => a.steps == steps);
        if (cardStepsAttribute_ == null){
          cardStepsAttribute_ = new CardStepsAttribute();
          Debug.LogWarning(string.Format("Card::cardStepsAttribute:card id=={0} stepsAttributeTypeId=={1} steps=={2} is not found!",id,stepsAttributeTypeId,steps));
        } 
      }
      return cardStepsAttribute_;
    }
  }
   
	[NonSerialized]
	private CardStepsAttribute[] cardStepsAttributes_;

	[NonSerialized]
	private CardStepsAttribute cardStepsAttribute_;

	[CCAsyncResponse]
	public int isNew = -99;

	[CCAsyncResponse]
	[CCTableCol(false)]
	public int skillHomeOdds = -99;

	[CCAsyncResponse]
	[CCTableCol(false)]
	public int skillGuestOdds = -99;

	[CCTableCol(false)]
	[CCAsyncResponse]
	public int coreGameSkillHomeOdds = -99;

	[CCTableCol]
	public int cardNumber;

	[CCTableCol(false)]
	public int mutuallyId;

	/// <summary>
	/// While true, newGuildBuffId follows the club's guildBuffId on every read, overwriting any
	/// value set through the setter. Set it to false to make an assigned id stick.
	/// </summary>
	public bool isGuildSelf = true;

	private int newGuildBuffId_ = -99;

	public int newGuildBuffId{
    get{
      if (isGuildSelf){
        newGuildBuffId_ = GM.current.playerClub.guildBuffId;
      }
			return newGuildBuffId_;
    }set{
      newGuildBuffId_ = value;
    }
  }

	/// <summary>
	/// While true, newSecretaryClothId follows the club's gameSecretaryClothId on every read. Set
	/// it to false to keep a value assigned through the setter.
	/// </summary>
	public bool isSelf = true;

	private int newSecretaryClothId_ = -99;

	public int newSecretaryClothId{
    get{
      if (isSelf){
        newSecretaryClothId_ = GM.current.playerClub.gameSecretaryClothId;
      }
			return newSecretaryClothId_;
    }set{
      newSecretaryClothId_ = value;
    }
  }

	/// <summary>
	/// While true, newSecretaryFashionClothId follows the club's gameSecretaryFashionClothId on
	/// every read. Set it to false to keep an assigned value.
	/// </summary>
	public bool isSelfFashion = true;

	private int newSecretaryFashionClothId_ = -99;

	public int newSecretaryFashionClothId{
    get{
      if (isSelfFashion){
				newSecretaryFashionClothId_ = GM.current.playerClub.gameSecretaryFashionClothId;
      }
			return newSecretaryFashionClothId_;
    }set{
      newSecretaryFashionClothId_ = value;
    }
  }

	/// <summary>
	/// 选择经理匹配属性
	/// </summary>
	/// <returns>经理匹配属性</returns>
	/// <param name="secretaryFashionClothId">Secretary fashion cloth identifier.</param>
	public AssistantJerseyProperty selectAssistantJerseyProperty(int secretaryFashionClothId){
		// A positive fashion cloth id selects the fashion property, and 0 or a negative id selects
		// the normal one. The two select... methods below use the same rule.
		if (secretaryFashionClothId > 0)
		{
			return assistantJerseyPropertyFashion;
		}
		else
			return assistantJerseyProperty;
	}

	/// <summary>
	/// 选择经理属性位置
	/// </summary>
	/// <returns>经理属性位置</returns>
	/// <param name="secretaryFashionClothId">Secretary fashion cloth identifier.</param>
	public int[] selectAssistantNeedAllPosIds(int secretaryFashionClothId){
		if (secretaryFashionClothId > 0)
		{
			return assistantFashionNeedAllPosIds;
		}
		else
			return assistantNeedAllPosIds;
	}

	/// <summary>
	/// 选择经理属性国家ID
	/// </summary>
	/// <returns>经理属性国家ID</returns>
	/// <param name="secretaryFashionClothId">Secretary fashion cloth identifier.</param>
	public int[] selectAssistantNeedAllCountryIds(int secretaryFashionClothId){
		if (secretaryFashionClothId > 0)
		{
			return assistantFashionNeedAllCountryIds;
		}
		else
			return assistantNeedAllCountryIds;
	}

	/// <summary>
	/// Splits on commas and drops one trailing empty item. For example, "3,5," and "3,5" both give
	/// [3,5]. An empty string leaves the array unchanged, and int.Parse throws on a non-numeric or
	/// empty middle item.
	/// </summary>
	private void assistantPropertyNeedPosIds(string posIds){
    if(posIds!=""){
     string[] idsArr = posIds.Split(',');
     int cnt = idsArr.Length - 1;
     if (idsArr[cnt] != "") {cnt = idsArr.Length;}
     assistantNeedAllPosIds = new int[cnt];
     for(int i = 0; i < cnt; i++){
       assistantNeedAllPosIds[i] = int.Parse(idsArr[i]);
      }
    }
  }

	/// <summary>
	/// Same parsing as assistantPropertyNeedPosIds, but it writes the fashion position array.
	/// </summary>
	private void assistantFashionPropertyNeedPosIds(string posIds){
		if (posIds != "") {
			string[] idsArr = posIds.Split (',');
			int cnt = idsArr.Length - 1;
			if (idsArr [cnt] != "") {
				cnt = idsArr.Length;
			}
			assistantFashionNeedAllPosIds = new int[cnt];
			for (int i = 0; i < cnt; i++) {
				assistantFashionNeedAllPosIds [i] = int.Parse (idsArr [i]);
			}
		}
	}

	/// <summary>
	/// Same parsing as the position version, but it writes assistantNeedAllCountryIds.
	/// </summary>
	private void assistantPropertyNeedCountryIds(string countryIds){
    if(countryIds!=""){
      string[] countryArr = countryIds.Split(',');
      int cnt = countryArr.Length - 1;
      if (countryArr[cnt] != ""){ cnt = countryArr.Length;}
      assistantNeedAllCountryIds = new int[cnt];
      for(int i = 0; i < cnt; i++){
        assistantNeedAllCountryIds[i] = int.Parse(countryArr[i]);
      }
    }
  }

	/// <summary>
	/// Same parsing, but it writes the fashion country array.
	/// </summary>
	private void assistantFashionPropertyNeedCountryIds(string countryIds){
		if (countryIds != "") {
			string[] countryArr = countryIds.Split (',');
			int cnt = countryArr.Length - 1;
			if (countryArr [cnt] != "") {
				cnt = countryArr.Length;
			}
			assistantFashionNeedAllCountryIds = new int[cnt];
			for (int i = 0; i < cnt; i++) {
				assistantFashionNeedAllCountryIds [i] = int.Parse (countryArr [i]);
			}
		}
	}
	
	/// <summary>
	/// 监听卡组上的会长产生的属性值
	/// </summary>
	public AssistantJerseyProperty assistantJerseyPropertyGuild
	{
		get
		{            
			// Reloads when nothing is cached yet or the guild buff id has changed, mapping -99 to
			// jersey row 9999. Unlike the secretary jersey, 0 is not remapped.
			if (GuildPropertyValue_ == null || oldGuildBuffId != newGuildBuffId)
			{
				oldGuildBuffId = newGuildBuffId;
				if(oldGuildBuffId == -99) {oldGuildBuffId = 9999;}
				AssistantJersey assjersey = CCEntityFactory.create<AssistantJersey>(oldGuildBuffId);
				int propertyId = assjersey.property;
				GuildPropertyValue_ = CCEntityFactory.create<AssistantJerseyProperty>(propertyId);
			}
			// This runs on every read, not only after a reload. It writes the same position and
			// country arrays as assistantJerseyProperty, so those arrays hold whichever of the two
			// properties was read last.
			if(GuildPropertyValue_.effectType == AssistantPropertyEffectType.CardPosition){
				this.assistantPropertyNeedPosIds(GuildPropertyValue_.effectValue);
			}
			
			if(GuildPropertyValue_.effectType == AssistantPropertyEffectType.Country){
				this.assistantPropertyNeedCountryIds(GuildPropertyValue_.effectValue);
			}
			return GuildPropertyValue_;
		}
	}

	/// <summary>
	/// 会长属性计算
	/// </summary>
	/// <returns>万分比或固定数值</returns>
	/// <param name="propName">属性</param>
	/// <param name="attributeType">万分比或固定数值</param>
	public float getAttributeAssistantJerseyGuild(string propName,AttributeType attributeType)
	{
		// Each use of assistantJerseyPropertyGuild re-runs its getter. That refills the shared id
		// arrays right before the Country and CardPosition cases read them.
		if(assistantJerseyPropertyGuild.attributeType != attributeType)return 0;
		AssistantPropertyEffectType effectType = assistantJerseyPropertyGuild.effectType;
		switch(effectType){
			case AssistantPropertyEffectType.NotLimited:
				return assistantJerseyPropertyGuild.getValue<float>(propName);
			case AssistantPropertyEffectType.Club:
				// For Club and CardId, effectValue holds a single integer. int.Parse throws if it
				// does not.
				if(int.Parse(assistantJerseyPropertyGuild.effectValue) == cardClubId){
					return assistantJerseyPropertyGuild.getValue<float>(propName);
				}
				break;
			case AssistantPropertyEffectType.Country:
				int[] countryIds = assistantNeedAllCountryIds;			
				for(int i = 0, cnt = countryIds.Length; i < cnt; i++){
					if(countryIds[i] == countryId){
						return assistantJerseyPropertyGuild.getValue<float>(propName);
					}
				}
				break;
			case AssistantPropertyEffectType.CardId:
				if(int.Parse(assistantJerseyPropertyGuild.effectValue) == id){
					return assistantJerseyPropertyGuild.getValue<float>(propName);
				}
				break;
			case AssistantPropertyEffectType.CardPosition:
				int[] posIds = assistantNeedAllPosIds;
				for(int i = 0, cnt = posIds.Length; i < cnt; i++){				
						// The card matches when any of its three positions, as an int, equals a
						// listed id.
						if(
							int.Parse(((int)footballerPosition1).ToString()) == posIds[i]
							|| int.Parse(((int)footballerPosition2).ToString()) == posIds[i]
							|| int.Parse(((int)footballerPosition3).ToString()) == posIds[i]
						  ){
							return assistantJerseyPropertyGuild.getValue<float>(propName);
						}
				}
				break;
			default:
				return 0;
			
		}
		return 0;		
	}

	[CCIgnore]
	public int newAbilityValue
	{
		get
		{
		    // Speed and shootStrength are weighted 0.02 and the eight position-group attributes
		    // 0.1, each sum truncated separately, plus skillAbility when it is not negative. For
		    // example, speed 80 and shootStrength 70 give 3, eight attributes summing to 600 give
		    // 60, and a skillAbility of -99 adds 0, for a total of 63. Each term runs the full
		    // getAttributeSum.
		    if(footballerPosition1 == CardPostion.GK || footballerPosition2 == CardPostion.GK || footballerPosition3 == CardPostion.GK)
				return (int)AttributeNamesSpeedStrenth.Sum(a => getAttributeSum(a) * 0.02f) + (int)AttributeNamesGK.Sum(a => getAttributeSum(a) * 0.1f) + (skillAbility < 0 ? 0 : skillAbility);
			return (int)AttributeNamesSpeedStrenth.Sum(a => getAttributeSum(a) * 0.02f) + (int)AttributeNamesNotGK.Sum(a => getAttributeSum(a) * 0.1f) + (skillAbility < 0 ? 0 : skillAbility);
		}
	}

  [CCIgnore]
  public int abilityValue;

	/// <summary>
	/// 监听卡组上的队长技产生的属性值
	/// </summary>
	[NonSerialized]
	private Card tempCaptainCard;

	/// <summary>
	/// The captain card is cached by id. It is looked up among the club's cards first, then created
	/// from the table when the id is neither -99 nor 0. With no captain, or a captain without a
	/// captain skill, the result is 0.
	/// </summary>
	public float getAttributeCaptain(string propName,AttributeType attributeType)
	{	
		if (tempCaptainCard == null || tempCaptainCard.id != GM.current.playerClub.gameCaptainCardId) {
			tempCaptainCard = GM.current.playerClub.cards.FirstOrDefault (
				a => a.id == GM.current.playerClub.gameCaptainCardId
			);
		}

		if (tempCaptainCard == null && GM.current.playerClub.gameCaptainCardId!=-99 && GM.current.playerClub.gameCaptainCardId!=0)
			tempCaptainCard=CCEntityFactory.create<Card>(GM.current.playerClub.gameCaptainCardId);

		if (tempCaptainCard == null || tempCaptainCard.captainSkill == 0) {
			return 0;
		}
		CaptainSkill capSkill = CCEntityFactory.create<CaptainSkill> (tempCaptainCard.captainSkill);
		int index = GM.current.playerClub.getCardFIFAAbility(FIFAAbility);

		// When composeId is 16, the full skill value is returned whatever attributeType is asked
		// for. getAttributeSum therefore adds it once as a percent and once as a flat value.
		if(this.composeId == 16){
			return capSkill.getValue<float>(propName);
		}
		if (capSkill.attributeType == attributeType) {
			// For types 1 to 4, a match on the club (1), the country (2), this card's normal id in
			// buffIds (3) or this card's FIFA ability tier in buffIds (4) gives the full value.
			// Otherwise the value is halved. For example, a value of 10 for another club gives 5.
			// Any other type gives 0.
			if (capSkill.type == 1) {//按俱乐部属性增益
				if (capSkill.buffIdOneEffect == this.cardClubId) {
					return capSkill.getValue<float>(propName);
				} else {
					return capSkill.getValue<float>(propName) * 0.5f;
				}
			} else if (capSkill.type == 2) {//按国家属性增益	
				if (capSkill.buffIdOneEffect == this.countryId) {
					return capSkill.getValue<float>(propName);
				} else {
					return capSkill.getValue<float>(propName) * 0.5f;
				}
			} else if (capSkill.type == 3) {//按卡片属性增益
				int cardIdTemp = GM.current.playerClub.GetNormalIdByCardId (id);
				for (int i = 0, cnt = capSkill.buffIds.Length; i < cnt; i++) {
					if (capSkill.buffIds [i] == cardIdTemp) {
						return capSkill.getValue<float> (propName);
					}
				}
				return capSkill.getValue<float>(propName) * 0.5f;
			} else if (capSkill.type == 4) {//按天赋增益
				for (int i = 0, cnt = capSkill.buffIds.Length; i < cnt; i++) {
					if (capSkill.buffIds [i] == index) {
						return capSkill.getValue<float> (propName);
					}
				}
				return capSkill.getValue<float>(propName) * 0.5f;
			}
		}

		return 0;
	}

	public float getAttributeRent(string propName,AttributeType attributeType)
	{	
		// Applies the captain-skill rules to every lent card that has a captain skill and adds the
		// results together. For example, one matching and one non-matching skill, each worth 10,
		// give 15.
		Card[] Cards = GM.current.playerClub.gameLendCardIds;
		if(Cards == null || Cards.Length == 0){
			return 0;
		}
		float attrValues = 0;
		
		foreach(Card _card in Cards){
			if(_card.captainSkill == 0){
				continue;
			}
			CaptainSkill capSkill = CCEntityFactory.create<CaptainSkill> (_card.captainSkill);
			int index = GM.current.playerClub.getCardFIFAAbility(FIFAAbility);
			
			if(this.composeId == 16){
				attrValues += capSkill.getValue<float>(propName);
			}
			else if (capSkill.attributeType == attributeType) {
				if (capSkill.type == 1) {//按俱乐部属性增益
					if (capSkill.buffIdOneEffect == this.cardClubId) {
						attrValues += capSkill.getValue<float>(propName);
					} else {
						attrValues += capSkill.getValue<float>(propName) * 0.5f;
					}
				} else if (capSkill.type == 2) {//按国家属性增益	
					if (capSkill.buffIdOneEffect == this.countryId) {
						attrValues += capSkill.getValue<float>(propName);
					} else {
						attrValues += capSkill.getValue<float>(propName) * 0.5f;
					}
				} else if (capSkill.type == 3) {//按卡片属性增益
					int cardIdTemp = GM.current.playerClub.GetNormalIdByCardId (id);
					bool buffMatched = false;
					for (int i = 0, cnt = capSkill.buffIds.Length; i < cnt; i++) {
						if (capSkill.buffIds [i] == cardIdTemp) {
							buffMatched = true;
							attrValues += capSkill.getValue<float> (propName);
							break;
						}
					}
					if (!buffMatched)
						attrValues += capSkill.getValue<float>(propName) * 0.5f;
				} else if (capSkill.type == 4) {//按天赋增益
					bool buffMatched = false;
					for (int i = 0, cnt = capSkill.buffIds.Length; i < cnt; i++) {
						if (capSkill.buffIds [i] == index) {
							buffMatched = true;
							attrValues += capSkill.getValue<float> (propName);
							break;
						}
					}
					if (!buffMatched)
						attrValues += capSkill.getValue<float>(propName) * 0.5f;
				}
			}
		}
		return attrValues;
	}	
	
	/// <summary>
	/// 监听卡组上的Js新属性产生的属性值
	/// </summary>
	/// <returns>万分比或固定数值</returns>
	/// <param name="propName">属性.</param>
	/// <param name="attributeType">万分比或固定数值</param>
	public float getAttributeAssistantJersey(string propName,AttributeType attributeType)
	{
		// Reading assistantJerseyProperty here also refreshes the shared id arrays before the
		// Country and CardPosition cases use them. The first case that applies returns, and every
		// other path gives 0.
		if(assistantJerseyProperty.attributeType == attributeType){
			AssistantPropertyEffectType effectType = assistantJerseyProperty.effectType;
			switch(effectType){
				case AssistantPropertyEffectType.NotLimited:
					return assistantJerseyProperty.getValue<float>(propName);
				case AssistantPropertyEffectType.Club:
					if(int.Parse(assistantJerseyProperty.effectValue) == cardClubId){
						return assistantJerseyProperty.getValue<float>(propName);
					}
					break;
				case AssistantPropertyEffectType.Country:
					int[] countryIds = assistantNeedAllCountryIds;			
					for(int i = 0, cnt = countryIds.Length; i < cnt; i++){
						if(countryIds[i] == countryId){
							return assistantJerseyProperty.getValue<float>(propName);
						}
					}
					break;
				case AssistantPropertyEffectType.CardId:
					if(int.Parse(assistantJerseyProperty.effectValue) == id){
						return assistantJerseyProperty.getValue<float>(propName);
					}
					break;
				case AssistantPropertyEffectType.CardPosition:
					int[] posIds = assistantNeedAllPosIds;
					for(int i = 0, cnt = posIds.Length; i < cnt; i++){				
							if(
								int.Parse(((int)footballerPosition1).ToString()) == posIds[i]
								|| int.Parse(((int)footballerPosition2).ToString()) == posIds[i]
								|| int.Parse(((int)footballerPosition3).ToString()) == posIds[i]
							  ){
								return assistantJerseyProperty.getValue<float>(propName);
							}
					}
					break;
				default:
					return 0;
			}
		}
		return 0;
	}

	/// <summary>
	/// 监听卡组上的Js新属性产生的属性值
	/// </summary>
	public AssistantJerseyProperty assistantJerseyProperty
	{
		get
		{            
			// Reloads when nothing is cached yet or the secretary cloth id has changed. Both -99
			// and 0 map to jersey row 9999.
			if (propertyValue_ == null || oldSecretaryClothId != newSecretaryClothId)
			{
				oldSecretaryClothId = newSecretaryClothId;
				if(oldSecretaryClothId == -99 || oldSecretaryClothId == 0) {oldSecretaryClothId = 9999;}
				AssistantJersey assjersey = CCEntityFactory.create<AssistantJersey>(oldSecretaryClothId);
				int propertyId = assjersey.property;
				propertyValue_ = CCEntityFactory.create<AssistantJerseyProperty>(propertyId);
			}
			// This re-parses into the same arrays the guild property writes, on every read.
			if(propertyValue_.effectType == AssistantPropertyEffectType.CardPosition){
				this.assistantPropertyNeedPosIds(propertyValue_.effectValue);
			}
			
			if(propertyValue_.effectType == AssistantPropertyEffectType.Country){
				this.assistantPropertyNeedCountryIds(propertyValue_.effectValue);
			}
			return propertyValue_;
		}
	}

	/// <summary>
	/// 主力卡经理属性
	/// </summary>
	/// <returns>经理属性值</returns>
	public AssistantJerseyPropertyFashion assistantJerseyPropertyFashion
	{
		get
		{            
			// Same reload rule as the normal jersey, using the fashion tables. It parses into the
			// separate fashion id arrays.
			if (propertyFashionValue_ == null || oldSecretaryFashionClothId != newSecretaryFashionClothId)
			{
				oldSecretaryFashionClothId = newSecretaryFashionClothId;
				if(oldSecretaryFashionClothId == -99 || oldSecretaryFashionClothId == 0) {oldSecretaryFashionClothId = 9999;}
				AssistantJerseyFashion assjersey = CCEntityFactory.create<AssistantJerseyFashion>(oldSecretaryFashionClothId);
				int propertyId = assjersey.property;
				propertyFashionValue_ = CCEntityFactory.create<AssistantJerseyPropertyFashion>(propertyId);
			}
			if(propertyFashionValue_.effectType == AssistantPropertyEffectType.CardPosition){
				this.assistantFashionPropertyNeedPosIds(propertyFashionValue_.effectValue);
			}

			if(propertyFashionValue_.effectType == AssistantPropertyEffectType.Country){
				this.assistantFashionPropertyNeedCountryIds(propertyFashionValue_.effectValue);
			}
			return propertyFashionValue_;
		}
	}

	/// <summary>
	/// 主力卡经理属性
	/// </summary>
	/// <returns>经理属性值</returns>
	/// <param name="propName">经理属性名称</param>
	/// <param name="attributeType">属性类型</param>
	public float getAttributeAssistantJerseyFashion(string propName,AttributeType attributeType)
	{
		// Same matching as getAttributeAssistantJersey, but the Country and CardPosition cases
		// check the fashion id arrays.
		if(assistantJerseyPropertyFashion.attributeType == attributeType){
			AssistantPropertyEffectType effectType = assistantJerseyPropertyFashion.effectType;
			switch(effectType){
				case AssistantPropertyEffectType.NotLimited:
					return assistantJerseyPropertyFashion.getValue<float>(propName);
				case AssistantPropertyEffectType.Club:
					if(int.Parse(assistantJerseyPropertyFashion.effectValue) == cardClubId){
						return assistantJerseyPropertyFashion.getValue<float>(propName);
					}
					break;
				case AssistantPropertyEffectType.Country:
					int[] countryIds = assistantFashionNeedAllCountryIds;			
					for(int i = 0, cnt = countryIds.Length; i < cnt; i++){
						if(countryIds[i] == countryId){
							return assistantJerseyPropertyFashion.getValue<float>(propName);
						}
					}
					break;
				case AssistantPropertyEffectType.CardId:
					if(int.Parse(assistantJerseyPropertyFashion.effectValue) == id){
						return assistantJerseyPropertyFashion.getValue<float>(propName);
					}
					break;
				case AssistantPropertyEffectType.CardPosition:
					int[] posIds = assistantFashionNeedAllPosIds;
					for(int i = 0, cnt = posIds.Length; i < cnt; i++){				
						if(
							int.Parse(((int)footballerPosition1).ToString()) == posIds[i]
							|| int.Parse(((int)footballerPosition2).ToString()) == posIds[i]
							|| int.Parse(((int)footballerPosition3).ToString()) == posIds[i]
						  ){
							return assistantJerseyPropertyFashion.getValue<float>(propName);
						}
					}
					break;
				default:
					return 0;				
			}
		}
		return 0;
	}


	/// <summary>
	/// 选择阵型
	/// </summary>
	private int oldFormationId = -99;
	/// <summary>
	/// Holds the buff effectiveness seen at the last rebuild, so that a change in it alone also
	/// triggers a reload.
	/// </summary>
	private bool oldFormationEffective_;

	private int newFormationId_ = -99;

	public bool formationIsSelf = true;

	/// <summary>
	/// While formationIsSelf is true and the club has a formation buff, this follows the buff's
	/// formationId. Otherwise it returns the last value set.
	/// </summary>
	public int newFormationId{
    get{
			if(formationIsSelf && GM.current.playerClub.gameFormationBuff != null){
				newFormationId_ = GM.current.playerClub.gameFormationBuff.formationId;
			}
			return newFormationId_;
    }
		set{
      newFormationId_ = value;
    }
	}

	/// <summary>
	/// 阵型属性
	/// </summary>
	/// <returns>阵型属性</returns>
	public FormationProperty[] formationProperty{
		get{
			// Rebuilt when the formation or its effectiveness changes or the club asks for it. The
			// property row falls back to 9999 when no formation buff exists or it is inactive, even
			// if the formation itself is valid.
			bool formationEffective = GM.current.playerClub.gameFormationBuff != null && GM.current.playerClub.gameFormationBuff.isEffective;
			if(formationPropertyValues_ == null || formationPropertyValues_.Length == 0 || oldFormationId != newFormationId || oldFormationEffective_ != formationEffective || GM.current.playerClub.refreshFormationEffective){
				oldFormationEffective_ = formationEffective;
				oldFormationId = newFormationId;
				// Both -99 and -1 map to formation row 9999.
				if(oldFormationId == -99 || oldFormationId == -1){
					oldFormationId = 9999;
				}
				Formation f = CCEntityFactory.create<Formation>(oldFormationId);
				int propertyId = f.formationProperty;
				if (GM.current.playerClub.gameFormationBuff == null)
				{
					propertyId = 9999;
				}
				else
				{
					if (!GM.current.playerClub.gameFormationBuff.isEffective)
					{
						propertyId = 9999;
					}
				}
			
				// A property id can have several FormationProperty rows, and every row with that
				// typeId is kept.
				FormationProperty[] formationPropertyValues = CCEntityFactory.createBySource<FormationProperty> ();
				formationPropertyValues_ = formationPropertyValues.Where (a => a.typeId == propertyId).ToArray ();
			}
			// The needed ids are gathered from every row on each read, not only after a rebuild,
			// so the public formationNeedAll... arrays always describe the current rows.
			for(int i = 0; i < formationPropertyValues_.Length; i++){
				FormationPropertyEffectType effectType = formationPropertyValues_[i].effectType;
				switch(effectType){
				case FormationPropertyEffectType.NotLimited:
					break;
				case FormationPropertyEffectType.Country:
					for(int ii = 0, cnt = formationPropertyValues_[i].formationPropertyNeedIds.Length; ii < cnt; ii++){
						formationNeedAllCountryIdsList.Add(formationPropertyValues_[i].formationPropertyNeedIds[ii]);
					}
					break;
				case FormationPropertyEffectType.CardPosition:
					for(int iii = 0, cnt = formationPropertyValues_[i].formationPropertyNeedIds.Length; iii < cnt; iii++){
						formationNeedAllCardPosIdsList.Add(formationPropertyValues_[i].formationPropertyNeedIds[iii]);
					}
					break;
				case FormationPropertyEffectType.FormationPosition:
					for(int iiii = 0, cnt = formationPropertyValues_[i].formationPropertyNeedIds.Length; iiii < cnt; iiii++){
						formationNeedAllLineupPosIdsList.Add(formationPropertyValues_[i].formationPropertyNeedIds[iiii]);
					}
					break;
				case FormationPropertyEffectType.CardId:
					for(int iiiii = 0, cnt = formationPropertyValues_[i].formationPropertyNeedIds.Length; iiiii < cnt; iiiii++){
						formationNeedAllCardIdsList.Add(formationPropertyValues_[i].formationPropertyNeedIds[iiiii]);
					}
					break;
				}
			}
				formationNeedAllCountryIds = formationNeedAllCountryIdsList.ToArray();
				formationNeedAllCardIds = formationNeedAllCardIdsList.ToArray();
				formationNeedAllCardPosIds = formationNeedAllCardPosIdsList.ToArray();
				formationNeedAllLineupPosIds = formationNeedAllLineupPosIdsList.ToArray();
				formationNeedAllCountryIdsList.Clear();
				formationNeedAllCardIdsList.Clear();
				formationNeedAllCardPosIdsList.Clear();
				formationNeedAllLineupPosIdsList.Clear();
				// The club's refresh flag is cleared by whichever card reads this property first.
				// Other cards rebuild only when their own id or effectiveness check fails.
				GM.current.playerClub.refreshFormationEffective = false;
			return formationPropertyValues_;
		}


	}

	/// <summary>
	/// 获取阵型属性值
	/// </summary>
	/// <returns>阵型属性值</returns>
	/// <param name="propName">属性名称</param>
	/// <param name="attributeType">属性类型</param>
	public float getAttributeFormation(string propName,AttributeType attributeType)
	{
		// Each access to formationProperty re-runs its getter. The scan stops at the first row of
		// the requested type that applies to this card, and an unrecognized effect type returns 0
		// and ends the scan.
		for(int i = 0, cntt = formationProperty.Length; i < cntt; i++){
			if(formationProperty[i].attributeType == attributeType){
				FormationPropertyEffectType effectType = formationProperty[i].effectType;
				switch(effectType){
					case FormationPropertyEffectType.NotLimited:
						return formationProperty[i].getValue<float>(propName);
					case FormationPropertyEffectType.Club:
						if(int.Parse(formationProperty[i].effectValue) == cardClubId){
							return formationProperty[i].getValue<float>(propName);
						}
						break;
					case FormationPropertyEffectType.Country:
						int[] countryIds = formationProperty[i].formationPropertyNeedIds;			
						for(int ii = 0, cnt = countryIds.Length; ii < cnt; ii++){
								if(countryIds[ii] == countryId){
								 return formationProperty[i].getValue<float>(propName);
								}
							}
						break;
					case FormationPropertyEffectType.CardId:
						int[] cardIds = formationProperty[i].formationPropertyNeedIds;			
						for(int iii = 0, cnt = cardIds.Length; iii < cnt; iii++){
							if(cardIds[iii] == id){
								return formationProperty[i].getValue<float>(propName);
							}
						}
						break;
					case FormationPropertyEffectType.CardPosition:
						int[] posIds = formationProperty[i].formationPropertyNeedIds;
						for(int ii = 0, cnt = posIds.Length; ii < cnt; ii++){				
							if(
								int.Parse(((int)footballerPosition1).ToString()) == posIds[ii]
								|| int.Parse(((int)footballerPosition2).ToString()) == posIds[ii]
								|| int.Parse(((int)footballerPosition3).ToString()) == posIds[ii]
							  ){
								return formationProperty[i].getValue<float>(propName);
							}
							}
						break;
					case FormationPropertyEffectType.FormationPosition:
						int[] formationPosIds = formationProperty[i].formationPropertyNeedIds;
						// The listed ids are lineup slot indexes into the club's
						// gameCardStartingIds. For example, needed ids [0,4] with starting ids
						// [11,12,13,14,15] match cards 11 and 15. An index past the end compares
						// against -99.
						int[] sResIds = GM.current.playerClub.gameCardStartingIds;
						if(sResIds == null){return 0;}
						for(int ii = 0, cnt = formationPosIds.Length; ii < cnt; ii++){				

							int sResId = -99;
							if(formationPosIds[ii] < sResIds.Length){
								sResId = sResIds[formationPosIds[ii]];
							}																
							if(this.id == sResId){
								return formationProperty[i].getValue<float>(propName);
							}
						}
						break;
					default:
						return 0;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// 选择抽签
	/// </summary>
	/// <value>The new lot identifier.</value>
	public int newLotId{
		// Uses the club's lot buff propertyId, or -99 when there is no lot buff.
		get{
			if(GM.current.playerClub.gameLotBuffInfo != null){
				return GM.current.playerClub.gameLotBuffInfo.propertyId;
			}
			return -99;
		}
	}	

	/// <summary>
	/// 抽签属性
	/// </summary>
	public DrawLotsProperty drawLotsProperty{
		get{
			// Reloads when nothing is cached yet or the lot id has changed, mapping -99 to row
			// 9999. The lot id arrays are re-parsed on every read.
			if(drawLotsProperty_ == null || oldLotId != newLotId){
				oldLotId = newLotId;
				if(oldLotId == -99 ){
					oldLotId = 9999;
				}	
				drawLotsProperty_ = CCEntityFactory.create<DrawLotsProperty>(oldLotId);
			}

			if(drawLotsProperty_.effectType == DrawLotsPropertyEffectType.CardPosition){
				this.lotPropertyNeedPosIds(drawLotsProperty_.effectValue);
			}
			
			if(drawLotsProperty_.effectType == DrawLotsPropertyEffectType.Country){
				this.lotPropertyNeedCountryIds(drawLotsProperty_.effectValue);
			}
			return drawLotsProperty_;
		}
	}
	
	/// <summary>
	/// Same comma format as the jersey parsers: one trailing empty item is dropped, and an empty
	/// string leaves the array unchanged.
	/// </summary>
	private void lotPropertyNeedPosIds(string posIds){
		if(posIds!=""){			
			string[] idsArr = posIds.Split(',');			
			int cnt = idsArr.Length-1;
			if(idsArr[cnt] != ""){cnt = idsArr.Length;}
			
			lotNeedAllPosIds = new int[cnt];			
			for(int i = 0; i < cnt; i++){
				lotNeedAllPosIds[i] = int.Parse(idsArr[i]);
			}
		}
	}	 			
	
	private void lotPropertyNeedCountryIds(string countryIds){
		if(countryIds!=""){
			string[] countryArr = countryIds.Split(',');
			int cnt = countryArr.Length-1;
			if(countryArr[cnt] != ""){cnt = countryArr.Length;}
			lotNeedAllCountryIds = new int[cnt];
			for(int i = 0; i < cnt; i++){
				lotNeedAllCountryIds[i] = int.Parse(countryArr[i]);
			}
		}
	}

	/// <summary>
	/// 抽签属性计算
	/// </summary>
	/// <returns>抽签属性</returns>
	/// <param name="propName">属性</param>
	/// <param name="attributeType">万分比或固定数值.</param>
	public float getAttributeLots(string propName,AttributeType attributeType){
		// Reading drawLotsProperty refreshes the lot id arrays before the Country and CardPosition
		// cases use them. The first case that applies returns its value.
		if(drawLotsProperty.attributeType == attributeType){
			DrawLotsPropertyEffectType effectType = drawLotsProperty.effectType;
			switch(effectType){
			case DrawLotsPropertyEffectType.NotLimited:
				return drawLotsProperty.getValue<float>(propName);
			case DrawLotsPropertyEffectType.Club:
				if(int.Parse(drawLotsProperty.effectValue) == cardClubId){
					return drawLotsProperty.getValue<float>(propName);
				}
				break;
			case DrawLotsPropertyEffectType.Country:
				int[] countryIds = lotNeedAllCountryIds;			
				for(int i = 0, cnt = countryIds.Length; i < cnt; i++){
					if(countryIds[i] == countryId){
						return drawLotsProperty.getValue<float>(propName);
					}
				}
				break;
			case DrawLotsPropertyEffectType.CardId:
				if(int.Parse(drawLotsProperty.effectValue) == id){
					return drawLotsProperty.getValue<float>(propName);
				}
				break;
			case DrawLotsPropertyEffectType.CardPosition:
				int[] posIds = lotNeedAllPosIds;
				for(int i = 0, cnt = posIds.Length; i < cnt; i++){				
					if(
						int.Parse(((int)footballerPosition1).ToString()) == posIds[i]
						|| int.Parse(((int)footballerPosition2).ToString()) == posIds[i]
						|| int.Parse(((int)footballerPosition3).ToString()) == posIds[i]
					  ){
						return drawLotsProperty.getValue<float>(propName);
					}
				}
				break;
			default:
				return 0;
			}
		}
		return 0;
	}


	/// <summary>
	/// Joins the display names of the card's positions with commas, skipping positions 2 and 3 when
	/// they are 0.
	/// </summary>
	[CCIgnore]
	public string allPostionName{
		get{
			string zhongwei = GM.current.playerClub.getCardPosChName (footballerPosition1);
			if((int)this.footballerPosition2!=0){
				zhongwei+="," +GM.current.playerClub.getCardPosChName (footballerPosition2);
			}
			if((int)this.footballerPosition3!=0){
				zhongwei+="," +GM.current.playerClub.getCardPosChName (footballerPosition3);
			}
		return zhongwei;
	  }
  }

	/// <summary>
	/// This is floor(column + factor row 0 × level + steps value), plus floor(star value × level),
	/// where a negative level counts as 1. For example, base 50, factor 0.5, level 10, steps 3 and
	/// star 0.2 give floor(58) + floor(2) = 60. Reading cardStepsAttribute and cardStar may set
	/// steps and star to 1.
	/// </summary>
	public int getAttribute(string propName){
    int value=(int)Mathf.Floor(getValue<int>(propName)+CardAttributeFactors[0].getValue<float>(propName)*(level < 0 ? 1 : level)+cardStepsAttribute.getValue<float>(propName));
		if (cardStar != null)
			value += (int)Mathf.Floor (cardStar.getValue<float> (propName)*(level < 0 ? 1 : level)); 
    return value;
  }

	/// <summary>
	/// 获取卡片属性计算当前属性 
	/// <param name="propName">属性</param>
	/// </summary>
	public int getAttributeSum(string propName){  
		//羁绊属性
		float fetterAttsA = 0;
		// Only active bond slots count. Their Value parts are added flat, and their Percent parts
		// go into the multiplier.
		float fetterAttsB = 0;
		for (int i = 0, cnt = cardFetterAllInfo.Length; i < cnt; i++)
		{
			if(cardFetterAllInfo[i] != null && cardFetterAllInfo[i].flagOfIsOnFetter){
				fetterAttsA += getAttributeFetter(propName,cardFetterAllInfo[i],AttributeType.Value);
				fetterAttsB += getAttributeFetter(propName,cardFetterAllInfo[i],AttributeType.Percent);			
			}
		}
		
		//卡片技能属性
		float cardSkillAttsA = 0;
		float cardSkillAttsB = 0;
		// Only skills 2 to 4 are read, and a CardSkill is created anew on each call.
		for (int i = 2; i <= 4; i++)
		{
			int cardSkillId = this.getValue<int>("skillId"+i);
			if (cardSkillId > 0){
				CardSkill cardSkill = CCEntityFactory.create<CardSkill> (cardSkillId);
				cardSkill.level = this.getValue<int> ("skillLevel" + i);
				if (cardSkill.buffs[0] != null && cardSkill.buffs[0].buff != null && cardSkill.level > 0)
				{
					// An ID from 101 to 112 adds a percent bonus to property row ID-100, so 105
					// means row 5. An ID up to 12 adds a flat bonus to that row. Both add seed +
					// factor × (level − 1), so seed 5, factor 1 and level 3 give 7.
					Buff buff = cardSkill.buffs[0].buff;
					//技能效果为属性相关值增减
					if(buff.cardPropertyId >= 101 && buff.cardPropertyId <= 112){
						CardMatchProperty cardMatchProperty = CCEntityFactory.create<CardMatchProperty> (buff.cardPropertyId - 100);
						if(propName.Equals(cardMatchProperty.name)){
							float attsA = buff.seed +  buff.factor * (cardSkill.level-1 >= 0 ? cardSkill.level-1 : 0 );
							cardSkillAttsA += attsA;
						}
					}
					if(buff.cardPropertyId <= 12){
						CardMatchProperty cardMatchProperty = CCEntityFactory.create<CardMatchProperty> (buff.cardPropertyId);
						if(propName.Equals(cardMatchProperty.name)){
							float attsB = buff.seed +  buff.factor * (cardSkill.level-1 >= 0 ? cardSkill.level-1 : 0);
							cardSkillAttsB += attsB;
						}
					}
				}
			}
		}

		cardSkillAttsA += getCardStateBuff(propName);
		cardSkillAttsB += getCardStateBuff(propName);

		// The result is floor((base + armor + free armor) × (1 + percent sum / 100) + flat sum).
		// For example, 66 with a 10 percent bonus gives 72.6, and a flat 5 brings it to 77.6,
		// stored as 77. Every bonus method is called twice, once for Percent and once for Value.
		return (int)Mathf.Floor(
								(
									getAttribute(propName)
									+getAttributeArmor(propName)
									+getAttributeFreeArmor(propName)
								)
								* (1+
									  (
										fetterAttsB
										+getAttributeCaptain(propName,AttributeType.Percent)
										+getAttributeRent(propName,AttributeType.Percent)
										+getAttributeAssistantJersey(propName,AttributeType.Percent)
										+getAttributeAssistantJerseyFashion(propName,AttributeType.Percent)
										+getAttributeFormation(propName,AttributeType.Percent)
										+getAttributeLots(propName,AttributeType.Percent)
										+getAttributeAssistantJerseyGuild(propName,AttributeType.Percent)
										+cardSkillAttsA
									  )
								     /100)
				+fetterAttsA
				+getAttributeCaptain(propName,AttributeType.Value)
				+getAttributeRent(propName,AttributeType.Value)
				+getAttributeAssistantJersey(propName,AttributeType.Value)
				+getAttributeAssistantJerseyFashion(propName,AttributeType.Value)
				+getAttributeFormation(propName,AttributeType.Value)
				+getAttributeLots(propName,AttributeType.Value)
				+getAttributeAssistantJerseyGuild(propName,AttributeType.Value)
				+cardSkillAttsB
		);
	}

	/// <summary>
	/// 获取卡片属性计算夺旗模式的属性
	/// <param name="propName">属性</param>
	/// </summary>
	public int getAttributeSumMoQi(string propName){
		//羁绊属性
		float fetterAttsA = 0;
		float fetterAttsB = 0;
		for (int i = 0, cnt = cardFetterAllInfo.Length; i < cnt; i++)
		{
			if(cardFetterAllInfo[i] != null && cardFetterAllInfo[i].flagOfIsOnFetter){
				fetterAttsA += getAttributeFetter(propName,cardFetterAllInfo[i],AttributeType.Value);
				fetterAttsB += getAttributeFetter(propName,cardFetterAllInfo[i],AttributeType.Percent);
			}
		}

		//卡片技能属性
		float cardSkillAttsA = 0;
		float cardSkillAttsB = 0;
		for (int i = 2; i <= 4; i++)
		{
			int cardSkillId = this.getValue<int>("skillId"+i);
			// As in getAttributeSum, a skill id of 0 is skipped.
			if (cardSkillId > 0){
				CardSkill cardSkill = CCEntityFactory.create<CardSkill> (cardSkillId);
				cardSkill.level = this.getValue<int> ("skillLevel" + i);
				// The first buff must exist and the skill must be learned before its bonus counts.
				if (cardSkill.buffs.Length >= 1 && cardSkill.buffs[0] != null && cardSkill.buffs[0].buff != null && cardSkill.level > 0)
				{
					Buff buff = cardSkill.buffs[0].buff;
					//技能效果为属性相关值增减
					if(buff.cardPropertyId >= 101 && buff.cardPropertyId <= 112){
						CardMatchProperty cardMatchProperty = CCEntityFactory.create<CardMatchProperty> (buff.cardPropertyId - 100);
						if(propName.Equals(cardMatchProperty.name)){
							float attsA = buff.seed +  buff.factor * (cardSkill.level-1 >= 0 ? cardSkill.level-1 : 0 );
							cardSkillAttsA += attsA;
						}
					}
					if(buff.cardPropertyId <= 12){
						CardMatchProperty cardMatchProperty = CCEntityFactory.create<CardMatchProperty> (buff.cardPropertyId);
						if(propName.Equals(cardMatchProperty.name)){
							float attsB = buff.seed +  buff.factor * (cardSkill.level-1 >= 0 ? cardSkill.level-1 : 0);
							cardSkillAttsB += attsB;
						}
					}
				}
			}
		}				
		// Of the bonuses this mode counts only the bonds: base and armor raised by the percent
		// bonds, plus the flat bond values.
		return (int)Mathf.Floor(
			(
				getAttribute(propName)
				+getAttributeArmor(propName)
			)
			* (1+fetterAttsB/100)
			+fetterAttsA
		);
	}

	/// <summary>
	/// 获取卡片属性计算战术考验属性
	/// <param name="propName">属性</param>
	/// </summary>
	public int getAttributeSumZhanShu(string propName){
		//羁绊属性
		float fetterAttsA = 0;
		float fetterAttsB = 0;
		for (int i = 0, cnt = cardFetterAllInfo.Length; i < cnt; i++)
		{
			if(cardFetterAllInfo[i] != null && cardFetterAllInfo[i].flagOfIsOnFetter){
				fetterAttsA += getAttributeFetter(propName,cardFetterAllInfo[i],AttributeType.Value);
				fetterAttsB += getAttributeFetter(propName,cardFetterAllInfo[i],AttributeType.Percent);
			}
		}

		//卡片技能属性
		float cardSkillAttsA = 0;
		float cardSkillAttsB = 0;
		for (int i = 2; i <= 4; i++)
		{
			int cardSkillId = this.getValue<int>("skillId"+i);
			if (cardSkillId > 0){
				CardSkill cardSkill = CCEntityFactory.create<CardSkill> (cardSkillId);
				cardSkill.level = this.getValue<int> ("skillLevel" + i);
				if (cardSkill.buffs[0] != null && cardSkill.buffs[0].buff != null && cardSkill.level > 0)
				{
					Buff buff = cardSkill.buffs[0].buff;
					//技能效果为属性相关值增减
					if(buff.cardPropertyId >= 101 && buff.cardPropertyId <= 112){
						CardMatchProperty cardMatchProperty = CCEntityFactory.create<CardMatchProperty> (buff.cardPropertyId - 100);
						if(propName.Equals(cardMatchProperty.name)){
							float attsA = buff.seed +  buff.factor * (cardSkill.level-1 >= 0 ? cardSkill.level-1 : 0 );
							cardSkillAttsA += attsA;
						}
					}
					if(buff.cardPropertyId <= 12){
						CardMatchProperty cardMatchProperty = CCEntityFactory.create<CardMatchProperty> (buff.cardPropertyId);
						if(propName.Equals(cardMatchProperty.name)){
							float attsB = buff.seed +  buff.factor * (cardSkill.level-1 >= 0 ? cardSkill.level-1 : 0);
							cardSkillAttsB += attsB;
						}
					}
				}
			}
		}				
		// This mode counts only bonds, the formation and the card's own skills. Captain, lent
		// cards, jerseys, lots, free armor and state buffs are left out.
		return (int)Mathf.Floor(
			(
				getAttribute(propName)
				+getAttributeArmor(propName)
			)
			* (1+
				(
					fetterAttsB
					+getAttributeFormation(propName,AttributeType.Percent)
					+cardSkillAttsA
				)
				/100)
			+fetterAttsA
			+getAttributeFormation(propName,AttributeType.Value)
			+cardSkillAttsB
		);
	}

	/// <summary>
	/// Starts from getAttributeSum, optionally scales it by the best position-cut factor, and then
	/// applies at most one match-type multiplier. Each match-type case that fires returns at once.
	/// </summary>
	public int getAttributeByFormation(string propName,Formation formation,bool is_TeamB,int formationIdx = -1){
		int value = getAttributeSum(propName);
		if(formationIdx > -1){
			// The matrix is loaded on each call. Its row is the formation slot's position minus 1,
			// and its columns are the card's positions minus 1; the largest factor among the
			// card's positions is used. For example, with factors 1.0 and 0.8 for two of the
			// card's positions, 1.0 applies. An unused position keeps 0 and never wins.
			List<List<float>> matrix = CCTableReader.LoadMatrix("Data/Tables/Positioncut",1);
			int maxIndex = (int)formation.positions[formationIdx].cardPosition - 1;
			int maxCut = (int)footballerPosition1 - 1;

			float positionCutValue = matrix[maxIndex][maxCut];

			float value1 = 0;
			float value2 = 0;

			if((int)this.footballerPosition2 != 0)
			{
				maxCut = (int)footballerPosition2 - 1;
				value1 = matrix[maxIndex][maxCut];
			}
			if((int)this.footballerPosition3 != 0)
			{
				maxCut = (int)footballerPosition3 - 1;
				value2 = matrix[maxIndex][maxCut];
			}

			if(value1 > positionCutValue)
			{
				positionCutValue = value1;
			}
			if(value2 > positionCutValue)
			{
				positionCutValue = value2;
			}
			value = (int)(value * positionCutValue);
		}

		MatchType matchType = CoreGameManager.currentMatchType;
		bool isSpeedOrStrength = propName.Equals("shootStrength") || propName.Equals("speed");

		// Own side in GoldenAwards is scaled by the rate of row goldenAwardsRoteId−1. An id out of
		// range skips the scaling.
		if(matchType == MatchType.GoldenAwards && !is_TeamB){
			int roteIndex = GM.current.playerClub.goldenAwardsRoteId - 1;
			if(GoldenRotes.Length > roteIndex && roteIndex >= 0){
				return (int)(value * GoldenRotes[roteIndex].rateValue);
			}
		}

		// In CupRacePreliminary, the opponent's attributes get ×1.1, so 80 becomes 88. Speed and
		// shootStrength are left unchanged.
		if(matchType == MatchType.CupRacePreliminary && is_TeamB){
			if(isSpeedOrStrength){
				return value;
			}
			return (int)(value * 1.1f);
		}

		// Own side in a level-1 league match gets ×1.2, except speed and shootStrength.
		if(matchType == MatchType.League && !is_TeamB && GM.current.playerClub != null && GM.current.playerClub.leagueMatchLevel == 1){
			if(isSpeedOrStrength){
				return value;
			}
			return (int)(value * 1.2f);
		}

		// worldBossSelfNumber is a fraction, so 0.2 gives ×1.2, while allBuffNumber is in percent.
		// On the boss side, 100 with a name bonus of 0.5 and an all-buff of 20 gives 150, then
		// 180.
		if(matchType == MatchType.GuildWorldBoss){
			if(isSpeedOrStrength){
				return value;
			}
			if(GM.current.playerClub != null && !is_TeamB && GM.current.playerClub.isWorldBossSelfBuff){
				return (int)(value * (1 + GM.current.playerClub.worldBossSelfNumber));
			}
			if(GM.current.playerClub != null && is_TeamB){
				float bossValue = value;
				if(propName.Equals(GM.current.playerClub.worldBosseName)){
					bossValue = value * (1 + GM.current.playerClub.worldBosseNameNumber);
				}
				if(GM.current.playerClub.worldBossAllBuff != null){
					bossValue *= 1 + GM.current.playerClub.worldBossAllBuff.allBuffNumber * 0.01f;
				}
				return (int)bossValue;
			}
		}

		// The opponent in a LadderTournament gets ×(1 + superArenaBuff/100), except speed and
		// shootStrength.
		if(matchType == MatchType.LadderTournament && is_TeamB){
			if(isSpeedOrStrength){
				return value;
			}
			if(GM.current.playerClub != null){
				return (int)(value * (1 + GM.current.playerClub.superArenaBuff * 0.01f));
			}
		}

		return value;
	}

	/// <summary>
	/// 获取按照位置分的卡片属性 capable值
	/// <param name="formation">formation.</param>
	/// </summary>
	public int getAbilityValueByFormation(Formation formation,int formationIdx = -1){
		// Applies the same best-factor position cut to newAbilityValue. No match-type multipliers
		// are applied here.
		int value = newAbilityValue;
		if(formationIdx > -1){
			List<List<float>> matrix = CCTableReader.LoadMatrix("Data/Tables/Positioncut",1);
			int maxIndex = (int)formation.positions[formationIdx].cardPosition - 1;
		int maxCut = (int)footballerPosition1 - 1;

		
		float positionCutValue = matrix[maxIndex][maxCut];

		float value1 = 0;
		float value2 = 0;
		
		if((int)this.footballerPosition2 != 0)
		{
			maxCut = (int)footballerPosition2 - 1;
			value1 = matrix[maxIndex][maxCut];
		}
		value2 = 0;
		if((int)this.footballerPosition3 != 0)
		{
			maxCut = (int)footballerPosition3 - 1;
			value2 = matrix[maxIndex][maxCut];
		}
		
		if(value1 > positionCutValue)
		{
			positionCutValue = value1;
		}
		if(value2 > positionCutValue)
		{
			positionCutValue = value2;
		}
		value = (int)(value * positionCutValue);
		}
		return value;
	}
	/// <summary>
	/// 获取按照位置分的卡片属性 capable值
	/// <param name="formation">formation.</param>
	/// </summary>
	public int getAbilityValueByFormationZhanShu(Formation formation,int formationIdx = -1){
		// Same position cut, applied to the ZhanShu ability value.
		int value = abilityValueZhanShu;
		if(formationIdx > -1){
			List<List<float>> matrix = CCTableReader.LoadMatrix("Data/Tables/Positioncut",1);
			int maxIndex = (int)formation.positions[formationIdx].cardPosition - 1;
			int maxCut = (int)footballerPosition1 - 1;

			
			float positionCutValue = matrix[maxIndex][maxCut];

			float value1 = 0;
			float value2 = 0;
			
			if((int)this.footballerPosition2 != 0)
			{
				maxCut = (int)footballerPosition2 - 1;
				value1 = matrix[maxIndex][maxCut];
			}
			value2 = 0;
			if((int)this.footballerPosition3 != 0)
			{
				maxCut = (int)footballerPosition3 - 1;
				value2 = matrix[maxIndex][maxCut];
			}
			
			if(value1 > positionCutValue)
			{
				positionCutValue = value1;
			}
			if(value2 > positionCutValue)
			{
				positionCutValue = value2;
			}
			value = (int)(value * positionCutValue);
		}
		return value;
	}
	/// <summary>
	/// 获取按照位置分的卡片属性 capable值
	/// <param name="formation">formation.</param>
	/// </summary>
	public int getAbilityValueByFormationMoQi(Formation formation,int formationIdx = -1){
		// Same position cut, applied to the MoQi ability value.
		int value = abilityValueMoQi;
		if(formationIdx > -1){
			List<List<float>> matrix = CCTableReader.LoadMatrix("Data/Tables/Positioncut",1);
			int maxIndex = (int)formation.positions[formationIdx].cardPosition - 1;
		int maxCut = (int)footballerPosition1 - 1;

		
		float positionCutValue = matrix[maxIndex][maxCut];

		float value1 = 0;
		float value2 = 0;
		
		if((int)this.footballerPosition2 != 0)
		{
			maxCut = (int)footballerPosition2 - 1;
			value1 = matrix[maxIndex][maxCut];
		}
		value2 = 0;
		if((int)this.footballerPosition3 != 0)
		{
			maxCut = (int)footballerPosition3 - 1;
			value2 = matrix[maxIndex][maxCut];
		}
		
		if(value1 > positionCutValue)
		{
			positionCutValue = value1;
		}
		if(value2 > positionCutValue)
		{
			positionCutValue = value2;
		}

		value = (int)(value * positionCutValue);
		}
		return value;
	}

	/// <summary>
	/// 根据阵型获取当前卡牌位置系数,没有系数时返回0
	/// </summary>
	/// <returns>The position cut by formation.</returns>
	/// <param name="formation">Formation.</param>
	/// <param name="formationIdx">Formation index.</param>
	public float getPositionCutByFormation(Formation formation,int formationIdx = -1)
	{
		// Returns the best position-cut factor itself. It returns 0 when formationIdx is left at
		// its default of -1.
		float value = 0;
		
		if(formationIdx > -1)
		{
			List<List<float>> matrix = CCTableReader.LoadMatrix("Data/Tables/Positioncut",1);
			
			int maxIndex = (int)formation.positions[formationIdx].cardPosition - 1;
			int maxCut = (int)footballerPosition1 - 1;
			
			value = matrix[maxIndex][maxCut];
			
			float value1 = 0;
			float value2 = 0;
			
			if((int)this.footballerPosition2 != 0)
			{
				maxCut = (int)footballerPosition2 - 1;
				value1 = matrix[maxIndex][maxCut];
			}
			value2 = 0;
			if((int)this.footballerPosition3 != 0)
			{
				maxCut = (int)footballerPosition3 - 1;
				value2 = matrix[maxIndex][maxCut];
			}
			
			if(value1 > value)
			{
				value = value1;
			}
			if(value2 > value)
			{
				value = value2;
			}

		}
		
		
		return value;
	}

	/// <summary>
	/// Every default comes from a field initializer, such as -99 for the levels, star and steps.
	/// </summary>
	public CardBase(){
	}

	/// <summary>
	/// The names and their display names line up by index. The name strings must match the
	/// attribute properties, since they are passed to getValue.
	/// </summary>
	public static readonly string[] AttributeNames = new string[]{ "energy", "speed", "header", "shootStrength", "shoot", "passBall", "dribbling", "spot", "compete", "tackle", "catchSaves","kickOff"};
	public static readonly string[] AttributeFriendlyNames = new string[]{ "体力", "速度", "头球", "射门力量", "射术", "传球", "盘带", "拦截", "对抗", "抢断", "防空","扑救"};
	/// <summary>
	/// In the ability values, speed and shootStrength are weighted 0.02. The GK list leaves out
	/// header and shoot, and the non-GK list leaves out catchSaves and kickOff; both are weighted
	/// 0.1.
	/// </summary>
	public static readonly string[] AttributeNamesSpeedStrenth = new string[]{ "speed", "shootStrength"};
	public static readonly string[] AttributeFriendlyNamesSpeedStrenth = new string[]{ "速度", "射门力量"};


	public static readonly string[] AttributeNamesGK = new string[]{ "energy", "passBall", "dribbling", "spot", "compete", "tackle", "catchSaves","kickOff"};
	public static readonly string[] AttributeFriendlyNamesGK = new string[]{ "体力", "传球", "盘带", "跑位", "对抗", "抢断", "扑救","开球"};
	public static readonly string[] AttributeNamesNotGK = new string[]{ "energy", "header", "shoot", "passBall", "dribbling", "spot", "compete", "tackle" };
	public static readonly string[] AttributeFriendlyNamesNotGK = new string[]{ "体力", "头球", "射术", "传球", "盘带", "跑位", "对抗", "抢断" };


	/// <summary>
	/// Same weighting as newAbilityValue, but built from getAttributeSumMoQi.
	/// </summary>
	[CCIgnore]
	public int abilityValueMoQi
	{
		get
		{
			if(footballerPosition1 == CardPostion.GK || footballerPosition2 == CardPostion.GK || footballerPosition3 == CardPostion.GK)
				return (int)AttributeNamesSpeedStrenth.Sum(a => getAttributeSumMoQi(a) * 0.02f) + (int)AttributeNamesGK.Sum(a => getAttributeSumMoQi(a) * 0.1f) + (skillAbility < 0 ? 0 : skillAbility);
			return (int)AttributeNamesSpeedStrenth.Sum(a => getAttributeSumMoQi(a) * 0.02f) + (int)AttributeNamesNotGK.Sum(a => getAttributeSumMoQi(a) * 0.1f) + (skillAbility < 0 ? 0 : skillAbility);
		}
	}

	/// <summary>
	/// Same weighting as newAbilityValue, but built from getAttributeSumZhanShu.
	/// </summary>
	[CCIgnore]
	public int abilityValueZhanShu
	{
		get
		{
			if(footballerPosition1 == CardPostion.GK || footballerPosition2 == CardPostion.GK || footballerPosition3 == CardPostion.GK)
				return (int)AttributeNamesSpeedStrenth.Sum(a => getAttributeSumZhanShu(a) * 0.02f) + (int)AttributeNamesGK.Sum(a => getAttributeSumZhanShu(a) * 0.1f) + (skillAbility < 0 ? 0 : skillAbility);
			return (int)AttributeNamesSpeedStrenth.Sum(a => getAttributeSumZhanShu(a) * 0.02f) + (int)AttributeNamesNotGK.Sum(a => getAttributeSumZhanShu(a) * 0.1f) + (skillAbility < 0 ? 0 : skillAbility);
		}
	}
}
