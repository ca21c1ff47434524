/*
 * Represents one player card and works out its final attribute values by adding many team-wide
 * bonuses to the card's own table values. Related table rows (country, club, league, fetters,
 * armor, step and star rows, jersey, formation, society and star-card properties) are loaded on
 * first use and cached in instance fields. Most of these caches rebuild only when a tracked id or
 * buff list changes. Each per-source bonus getter takes an attribute name and a Value or Percent
 * type, and returns zero during a club battle. getAttributeSum combines all of these bonuses, and
 * newAbilityValue and the formation methods weight that result into one ability figure.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

[Serializable]
public class PRIVORACardBase : PRIVORABaseTipData
{
    /// <summary>
    /// Starting values for level, steps, star and skill levels on a new card. default_step is also
    /// the only steps value calArmor looks for when it picks the steps-armor row.
    /// </summary>
    protected const int default_level = 140;
    protected const int default_step = 11;
    protected const int default_start = 1;
    protected const int default_skillLevel = 10;

    /// <summary>
    /// AttributeNames and AttributeFriendlyNames are parallel arrays, so index i of one labels
    /// index i of the other. Each name in AttributeNames matches one of the int attribute
    /// properties below, which is why getValue can read them by string.
    /// </summary>
    public static readonly string[] AttributeNames = new string[] { "energy", "speed", "header", "shootStrength", "shoot", "passBall", "dribbling", "spot", "compete", "tackle", "catchSaves", "kickOff" };
    public static readonly string[] AttributeFriendlyNames = new string[] { "体力", "速度", "头球", "射门力量", "射术", "传球", "盘带", "拦截", "对抗", "抢断", "防空", "扑救" };
    /// <summary>
    /// Speed and shot strength get their own 0.02 weight in newAbilityValue, apart from the
    /// position-specific lists below.
    /// </summary>
    public static readonly string[] AttributeNamesSpeedStrenth = new string[] { "speed", "shootStrength" };
    public static readonly string[] AttributeFriendlyNamesSpeedStrenth = new string[] { "速度", "射门力量" };
    /// <summary>
    /// Goalkeeper and outfield cards each sum eight attributes at weight 0.1 in newAbilityValue.
    /// The two lists share energy, passBall, dribbling, spot, compete and tackle. After that the
    /// goalkeeper list uses catchSaves and kickOff, and the outfield list uses header and shoot.
    /// </summary>
    public static readonly string[] AttributeNamesGK = new string[] { "energy", "passBall", "dribbling", "spot", "compete", "tackle", "catchSaves", "kickOff" };
    public static readonly string[] AttributeFriendlyNamesGK = new string[] { "体力", "传球", "盘带", "跑位", "对抗", "抢断", "扑救", "开球" };
    public static readonly string[] AttributeNamesNotGK = new string[] { "energy", "header", "shoot", "passBall", "dribbling", "spot", "compete", "tackle" };
    public static readonly string[] AttributeFriendlyNamesNotGK = new string[] { "体力", "头球", "射术", "传球", "盘带", "跑位", "对抗", "抢断" };

    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public int countryId;
    /// <summary>
    /// Fields marked NonSerialized hold lookups that the properties below fill on first read, so
    /// they are rebuilt after deserialization and never stored.
    /// </summary>
    [NonSerialized]
    private PRIVORACardCountry cardCountry_;
    [PRIVORATableCol]
    public int cardClubId;
    [NonSerialized]
    private PRIVORACardClub cardClub_;
    [PRIVORATableCol(false)]
    public int composeId;
    [PRIVORATableCol(false)]
    public int composeYear;
    [PRIVORATableCol]
    public int cardLeagueId;
    [NonSerialized]
    private PRIVORACardLeague league_;
    /// <summary>
    /// Only ever set to true, by the isGotCard getter. While it is false, each read rescans the
    /// club's card list.
    /// </summary>
    private bool isGotCard_;
    private bool isAllStarRedPoint_;
    [PRIVORATableCol]
    public PRIVORACardPostion footballerPosition1;
    [PRIVORATableCol]
    public PRIVORACardPostion footballerPosition2;
    [PRIVORATableCol]
    public PRIVORACardPostion footballerPosition3;
    [PRIVORATableCol]
    public int skillId1;
    [PRIVORATableCol]
    public int skillId2;
    [PRIVORATableCol]
    public int skillId3;
    [PRIVORATableCol]
    public int skillId4;
    /// <summary>
    /// Skill levels start at default_skillLevel (10) and carry no table-column attribute, unlike
    /// the skill ids above.
    /// </summary>
    public int skillLevel1 = default_skillLevel;
    public int skillLevel2 = default_skillLevel;
    public int skillLevel3 = default_skillLevel;
    public int skillLevel4 = default_skillLevel;
    /// <summary>
    /// -99 marks "not received". newAbilityValue treats any negative skillAbility as 0.
    /// </summary>
    [PRIVORAAsyncResponse]
    [PRIVORATableCol(false)]
    public int skillAbility = -99;
    /// <summary>
    /// Either "0" for "no fetters" or a comma-separated list of fetter ids. The fetters getter
    /// parses it into fetters_.
    /// </summary>
    [PRIVORATableCol]
    public string fetter1;
    [PRIVORAIgnore]
    private PRIVORACardFetter[] fetters_;
    /// <summary>
    /// Same format as fetter1. The parsed fettersAll list is the one getAttributeCardFetter matches
    /// against the server's active fetters.
    /// </summary>
    [PRIVORATableCol]
    public string fetter2;
    [PRIVORAIgnore]
    private PRIVORACardFetter[] fettersAll_;
    [PRIVORATableCol]
    public int captainSkill;
    [PRIVORATableCol]
    public int stepsArmorTypeId;
    [PRIVORATableCol]
    public int starTypeId;
    [PRIVORATableCol]
    public int stepsAttributeTypeId;
    [PRIVORATableCol]
    public int FIFAAbility;
    [PRIVORATableCol(false)]
    public string godModel;
    [PRIVORATableCol(false)]
    public string sound;
    [PRIVORATableCol(false)]
    public int mutuallyId;
    /// <summary>
    /// The zero enum value means "not yet worked out". FIFAAbilityEnumValue fills it on first read.
    /// </summary>
    private DFCFIFAAbilityEnum FIFAAbilityEnumValue_;
    [PRIVORATableCol]
    public int cardNumber;
    [PRIVORAIgnore]
    public int abilityValue;
    /// <summary>
    /// steps and star use -99 as "unset". The cardStepsAttribute and cardStar getters turn -99 into
    /// 1 and write it back to these fields.
    /// </summary>
    public int steps = default_step;
    public int level = default_level;
    public int star = default_start;
    public int isNew = -99;
    [PRIVORATableCol(false)]
    [PRIVORAAsyncResponse]
    public int skillHomeOdds = -99;
    [PRIVORATableCol(false)]
    [PRIVORAAsyncResponse]
    public int skillGuestOdds = -99;

    /// <summary>
    /// Armor caches used by calArmor. allArmors_ and cardStepsArmors_ hold whole tables,
    /// stepsArmor_ holds the chosen row, and armor_ holds the last armor matched.
    /// </summary>
    [NonSerialized]
    private PRIVORAArmor[] armors_;
    [NonSerialized]
    private PRIVORACardStepsArmor stepsArmor_;
    [NonSerialized]
    private PRIVORACardStepsArmor[] cardStepsArmors_;
    [NonSerialized]
    private PRIVORAArmor armor_;
    [NonSerialized]
    private PRIVORAArmor[] allArmors_;
    /// <summary>
    /// Scratch list that calArmor clears and refills on every call, before copying it to armors_.
    /// </summary>
    [NonSerialized]
    private List<PRIVORAArmor> list_ = new List<PRIVORAArmor>();
    /// <summary>
    /// Public result of calArmor. getAttributeArmor returns 0 while this is null, so calArmor must
    /// run first.
    /// </summary>
    [NonSerialized]
    public PRIVORAArmor[] armors;
    /// <summary>
    /// Scratch accumulators for getAttributeArmor. currentValue is reset to 0 after each call, so
    /// the next sum starts clean.
    /// </summary>
    private float currentValue;
    private int returnValue;

    /// <summary>
    /// Id filters for jersey bonuses. The assistantJerseyProperty and
    /// assistantJerseyPropertyFashion getters fill these from the property's effectValue string.
    /// The jersey bonus methods then read them for Country and CardPosition effects.
    /// </summary>
    public int[] assistantNeedAllPosIds;
    public int[] assistantFashionNeedAllPosIds;
    public int[] assistantNeedAllCountryIds;
    public int[] assistantFashionNeedAllCountryIds;

    /// <summary>
    /// Society bonus cache, keyed by the snapshot of buff ids in oldSocietyBuffs_. The
    /// societyPropertys getter rebuilds it when the team's buff ids differ from that snapshot.
    /// </summary>
    [NonSerialized]
    private PRIVORASocietyProperty[] societyPropertyValues_;
    private PRIVORASocietyBuff[] oldSocietyBuffs_;
    private PRIVORAStarCard[] starCards_;
    /// <summary>
    /// -1 means "not looked up". The state getter replaces it with the star-card state, or 0 if
    /// none is found.
    /// </summary>
    private int state_ = -1;
    [NonSerialized]
    private PRIVORAStarCardProperty starCardProperty_;
    /// <summary>
    /// Team used by every bonus getter. When it is null, the team property falls back to the
    /// current player club.
    /// </summary>
    private PRIVORATeamData team_;

    /// <summary>
    /// -99 means "no cloth chosen". The jersey getters map -99 and 0 to the row id 9999.
    /// </summary>
    private int newSecretaryClothId_ = -99;
    private int newSecretaryFashionClothId_ = -99;
    /// <summary>
    /// While true, the cloth-id getters always copy the team's current cloth ids and overwrite any
    /// set value. Setting them to false lets a caller pin a different cloth id through the setters.
    /// </summary>
    public bool isSelf = true;
    public bool isSelfFashion = true;
    [NonSerialized]
    private PRIVORAAssistantJerseyPropertyFashion propertyValue_;
    [NonSerialized]
    private PRIVORAAssistantJerseyPropertyFashion propertyFashionValue_;
    private int oldSecretaryClothId;
    private int oldSecretaryFashionClothId;

    /// <summary>
    /// oldFormationId and oldFormationEffective_ record what formationPropertyValues_ was built
    /// for, so the formationProperty getter can tell when to rebuild. formationIsSelf works like
    /// isSelf, but for the formation id.
    /// </summary>
    private int oldFormationId = -99;
    private int newFormationId_ = -99;
    public bool formationIsSelf = true;
    [NonSerialized]
    private PRIVORAFormationProperty[] formationPropertyValues_;
    private bool oldFormationEffective_;
    /// <summary>
    /// Scratch list that the formationProperty getter clears and refills when it rebuilds the
    /// cache.
    /// </summary>
    private List<PRIVORAFormationProperty> tempPRIVORAFormationProperty = new List<PRIVORAFormationProperty>();
    /// <summary>
    /// Need-id arrays that the formationProperty getter rebuilds on every read, grouped by effect
    /// type. The four lists below are scratch buffers for that rebuild and are emptied after each
    /// copy.
    /// </summary>
    public int[] formationNeedAllCountryIds;
    public int[] formationNeedAllCardPosIds;
    public int[] formationNeedAllLineupPosIds;
    public int[] formationNeedAllCardIds;
    private List<int> formationNeedAllCountryIdsList = new List<int>();
    private List<int> formationNeedAllCardPosIdsList = new List<int>();
    private List<int> formationNeedAllLineupPosIdsList = new List<int>();
    private List<int> formationNeedAllCardIdsList = new List<int>();

    /// <summary>
    /// Steps and star rows for this card. The plural fields cache the table rows for this card's
    /// type, and the singular fields cache the row for the current steps or star value.
    /// </summary>
    [NonSerialized]
    private PRIVORACardStepsAttribute[] cardStepsAttributes_;
    [NonSerialized]
    private PRIVORACardStepsAttribute cardStepsAttribute_;
    [NonSerialized]
    private PRIVORACardStar[] cardStars_;
    [NonSerialized]
    private PRIVORACardStar cardStar_;
    /// <summary>
    /// Static, so one copy of each whole table is shared by every card instance once loaded.
    /// </summary>
    private static PRIVORACardAttributeFactor[] cardAttributeFactors_;
    private static PRIVORAGoldenRote[] goldenRotes_;

    /// <summary>
    /// Loads the country row for countryId on first read and caches it.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORACardCountry country
    {
        get
        {
            if (cardCountry_ == null)
            {
                cardCountry_ = PRIVORAEntityFactory.create<PRIVORACardCountry>(countryId);
            }
            return cardCountry_;
        }
    }

    /// <summary>
    /// A cardClubId of 0 yields a blank PRIVORACardClub without a factory lookup. Either result is
    /// cached, so a later change to cardClubId is not picked up.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORACardClub club
    {
        get
        {
            if (cardClub_ == null)
            {
                if (cardClubId == 0)
                {
                    cardClub_ = new PRIVORACardClub();
                    return cardClub_;
                }
                cardClub_ = PRIVORAEntityFactory.create<PRIVORACardClub>(cardClubId);
            }
            return cardClub_;
        }
    }

    /// <summary>
    /// Loads the league row for cardLeagueId on first read and caches it.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORACardLeague league
    {
        get
        {
            if (league_ == null)
            {
                league_ = PRIVORAEntityFactory.create<PRIVORACardLeague>(cardLeagueId);
            }
            return league_;
        }
    }

    /// <summary>
    /// Scans the club's totalCards for a card whose cardId equals this card's id. A true result is
    /// cached for good. A false result is not cached, so the scan runs again on the next read until
    /// the card appears.
    /// </summary>
    [PRIVORAIgnore]
    public bool isGotCard
    {
        get
        {
            if (!isGotCard_)
            {
                for (int i = 0, count = DFCGM.current.PRIVORAPlayerClub.totalCards.Length; i < count; i++)
                {
                    if (DFCGM.current.PRIVORAPlayerClub.totalCards[i].cardId == id)
                    {
                        isGotCard_ = true;
                        break;
                    }
                }
            }
            return isGotCard_;
        }
    }

    [PRIVORAIgnore]
    public bool isAllStarRedPoint
    {
        get
        {
            return isAllStarRedPoint_;
        }
    }

    /// <summary>
    /// Builds a comma-joined list of display names. The first position is always included, and the
    /// second and third are included only when they are non-zero. For example, positions (A, 0, C)
    /// produce "nameA,nameC".
    /// </summary>
    [PRIVORAIgnore]
    public string allPostionName
    {
        get
        {
            string names = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(footballerPosition1);
            if (footballerPosition2 != 0)
            {
                names = names + "," + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(footballerPosition2);
            }
            if (footballerPosition3 != 0)
            {
                names = names + "," + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(footballerPosition3);
            }
            return names;
        }
    }

    /// <summary>
    /// Parses fetter1 on first read into one fetter row per comma-separated id. If fetter1 is "0",
    /// the result stays null and parsing is tried again on each read. Split always returns at least
    /// one element, so the array is always created once parsing starts.
    /// </summary>
    public PRIVORACardFetter[] fetters
    {
        get
        {
            if (fetters_ == null && !fetter1.Equals("0"))
            {
                string[] fetterIds = fetter1.Split(',');
                if (fetterIds.Length >= 1)
                {
                    fetters_ = new PRIVORACardFetter[fetterIds.Length];
                }
                for (int i = 0; i < fetterIds.Length; i++)
                {
                    PRIVORACardFetter fetter = PRIVORAEntityFactory.create<PRIVORACardFetter>(Convert.ToInt32(fetterIds[i]));
                    fetters_[i] = fetter;
                }
            }
            return fetters_;
        }
    }

    /// <summary>
    /// Same parsing as fetters, but from fetter2 into fettersAll_. getAttributeCardFetter reads it
    /// as this card's full list of candidate fetters.
    /// </summary>
    public PRIVORACardFetter[] fettersAll
    {
        get
        {
            if (fettersAll_ == null && !fetter2.Equals("0"))
            {
                string[] fetterIds = fetter2.Split(',');
                if (fetterIds.Length >= 1)
                {
                    fettersAll_ = new PRIVORACardFetter[fetterIds.Length];
                }
                for (int i = 0; i < fetterIds.Length; i++)
                {
                    PRIVORACardFetter fetter = PRIVORAEntityFactory.create<PRIVORACardFetter>(Convert.ToInt32(fetterIds[i]));
                    fettersAll_[i] = fetter;
                }
            }
            return fettersAll_;
        }
    }

    /// <summary>
    /// Maps FIFAAbility onto seven bands using the thresholds level1 to level6 from ability-table
    /// row 1. Each band includes its lower bound and excludes its upper bound. For example, a value
    /// with level2 &lt;= FIFAAbility &lt; level3 maps to Star, and anything at or above level6 maps
    /// to GodCard. The result is cached unless it equals the enum's zero value.
    /// </summary>
    [PRIVORAIgnore]
    public DFCFIFAAbilityEnum FIFAAbilityEnumValue
    {
        get
        {
            if (FIFAAbilityEnumValue_ == 0)
            {
                PRIVORACardFIFAAbility ability = PRIVORAEntityFactory.create<PRIVORACardFIFAAbility>(1);
                if (FIFAAbility < ability.level1)
                {
                    FIFAAbilityEnumValue_ = DFCFIFAAbilityEnum.Amateur;
                }
                else if (FIFAAbility >= ability.level1 && FIFAAbility < ability.level2)
                {
                    FIFAAbilityEnumValue_ = DFCFIFAAbilityEnum.Normal;
                }
                else if (FIFAAbility >= ability.level2 && FIFAAbility < ability.level3)
                {
                    FIFAAbilityEnumValue_ = DFCFIFAAbilityEnum.Star;
                }
                else if (FIFAAbility >= ability.level3 && FIFAAbility < ability.level4)
                {
                    FIFAAbilityEnumValue_ = DFCFIFAAbilityEnum.Master;
                }
                else if (FIFAAbility >= ability.level4 && FIFAAbility < ability.level5)
                {
                    FIFAAbilityEnumValue_ = DFCFIFAAbilityEnum.Legend;
                }
                else if (FIFAAbility >= ability.level5 && FIFAAbility < ability.level6)
                {
                    FIFAAbilityEnumValue_ = DFCFIFAAbilityEnum.DiamondCard;
                }
                else if (FIFAAbility >= ability.level6)
                {
                    FIFAAbilityEnumValue_ = DFCFIFAAbilityEnum.GodCard;
                }
            }
            return FIFAAbilityEnumValue_;
        }
    }

    /// <summary>
    /// Base attribute values, one per name in AttributeNames. getAttribute reads them by name
    /// through getValue, so renaming a property breaks those lookups.
    /// </summary>
    [PRIVORATableCol(false)]
    public int energy { get; set; }
    [PRIVORATableCol(false)]
    public int speed { get; set; }
    [PRIVORATableCol(false)]
    public int header { get; set; }
    [PRIVORATableCol(false)]
    public int shootStrength { get; set; }
    [PRIVORATableCol(false)]
    public int shoot { get; set; }
    [PRIVORATableCol(false)]
    public int passBall { get; set; }
    [PRIVORATableCol(false)]
    public int dribbling { get; set; }
    [PRIVORATableCol(false)]
    public int spot { get; set; }
    [PRIVORATableCol(false)]
    public int compete { get; set; }
    [PRIVORATableCol(false)]
    public int tackle { get; set; }
    [PRIVORATableCol(false)]
    public int catchSaves { get; set; }
    [PRIVORATableCol(false)]
    public int kickOff { get; set; }

    /// <summary>
    /// Checks whether the card's armor slot field named "armorId" plus index (for example
    /// "armorId2") holds this armor's id.
    /// </summary>
    public bool isWearing(PRIVORAArmor armor, int index)
    {
        return this.getValue<int>("armorId" + index) == armor.id;
    }

    /// <summary>
    /// Builds armors: the armor rows for positions 1 to 6 of the steps-armor row that matches
    /// stepsArmorTypeId and has steps equal to default_step. armors is then read by
    /// getAttributeArmor.
    /// </summary>
    public void calArmor()
    {
        list_.Clear();
        // The steps-armor row is searched again only when none is cached yet, or when the cached
        // one has a different steps value. Otherwise the cached row is reused and only the armor
        // list is rebuilt.
        if (stepsArmor_ == null || stepsArmor_.steps != default_step)
        {
            if (cardStepsArmors_ == null)
            {
                cardStepsArmors_ = PRIVORAEntityFactory.createBySource<PRIVORACardStepsArmor>();
            }
            for (int i = 0, count = cardStepsArmors_.Length; i < count; i++)
            {
                if (cardStepsArmors_[i].typeId == stepsArmorTypeId && cardStepsArmors_[i].steps == default_step)
                {
                    stepsArmor_ = cardStepsArmors_[i];
                    break;
                }
            }
            if (stepsArmor_ != null)
            {
                // Positions run from 1 to 6, matching the row's columns "position1" to
                // "position6". Each armor id is found by a linear search of the full armor table.
                for (int position = 1; position < 7; position++)
                {
                    if (allArmors_ == null)
                    {
                        allArmors_ = PRIVORAEntityFactory.createBySource<PRIVORAArmor>();
                    }
                    for (int j = 0, armorCount = allArmors_.Length; j < armorCount; j++)
                    {
                        if (allArmors_[j].id == stepsArmor_.getValue<int>("position" + position))
                        {
                            armor_ = allArmors_[j];
                            break;
                        }
                    }
                    // If no armor matches a position's id, armor_ still holds the previous match
                    // (or null at the start), and that value is the one added.
                    list_.Add(armor_);
                }
                armors_ = list_.ToArray();
            }
        }
        else if (stepsArmor_ != null)
        {
            for (int position = 1; position < 7; position++)
            {
                if (allArmors_ == null)
                {
                    allArmors_ = PRIVORAEntityFactory.createBySource<PRIVORAArmor>();
                }
                for (int j = 0, armorCount = allArmors_.Length; j < armorCount; j++)
                {
                    if (allArmors_[j].id == stepsArmor_.getValue<int>("position" + position))
                    {
                        armor_ = allArmors_[j];
                        break;
                    }
                }
                list_.Add(armor_);
            }
            armors_ = list_.ToArray();
        }
        // armors is assigned even when no steps-armor row was found. In that case it keeps
        // whatever armors_ already held, which may be null.
        armors = armors_;
    }

    /// <summary>
    /// Adds the named property across every armor in armors, plus each armor's enchantment values
    /// when present, in float. It then truncates toward zero. For example, 3.6 + 2.7 = 6.3 returns
    /// 6.
    /// </summary>
    public int getAttributeArmor(string propName)
    {
        if (armors == null)
        {
            return 0;
        }
        for (int i = 0, count = armors.Length; i < count; i++)
        {
            currentValue += armors[i].getValue<float>(propName);
            if (armors[i].enchantmentAttribute != null)
            {
                currentValue += armors[i].enchantmentAttribute.getValue<float>(propName);
            }
        }
        returnValue = (int)currentValue;
        currentValue = 0f;
        return returnValue;
    }

    /// <summary>
    /// Default for the core-game armor bonus is 0. getAttributeSum calls this virtual in both its
    /// Percent and Value groups, so a subclass that overrides it adds to both.
    /// </summary>
    public virtual int getArrtibuteCoreGameArmor(string propName, PRIVORAAttributeType attributeType)
    {
        return 0;
    }

    /// <summary>
    /// Default state buff is 0. It is not part of getAttributeSum.
    /// </summary>
    public virtual int getCardStateBuff(string propName)
    {
        return 0;
    }

    /// <summary>
    /// Chief coach bonus, scaled up by the lineup's chief-coach addition percent. For example, a
    /// value of 10 with lineupChiefAddition 20 gives 10 * 1.2 = 12. Values that are 0 or negative
    /// return 0. Club battles also return 0.
    /// </summary>
    public float getChiefCoachBuff(string propName)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        if (team != null && team.chiefCoach != null)
        {
            float value = team.chiefCoach.GetProp(propName);
            if (value > 0f)
            {
                return value * (1f + team.lineupChiefAddition / 100f);
            }
        }
        return 0f;
    }

    /// <summary>
    /// Same scaling as the chief coach, using assistantAddition. The assistant coach's GetProp
    /// receives this card, so its value can depend on which card asks.
    /// </summary>
    public float getAssistantCoachBuff(string propName)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        if (team != null && team.assistantCoach != null)
        {
            float value = team.assistantCoach.GetProp(this, propName);
            if (value > 0f)
            {
                return value * (1f + team.assistantAddition / 100f);
            }
        }
        return 0f;
    }

    /// <summary>
    /// Rent coach bonus, scaled by lineupRentAddition in the same way as the chief coach.
    /// </summary>
    public float getRentCoachBuff(string propName)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        if (team != null && team.rentCoach != null)
        {
            float value = team.rentCoach.GetProp(propName);
            if (value > 0f)
            {
                return value * (1f + team.lineupRentAddition / 100f);
            }
        }
        return 0f;
    }

    /// <summary>
    /// Returns the match attribute value unscaled. getAttributeSum adds it to the Percent group, so
    /// a value of 5 means +5%.
    /// </summary>
    public float getMatchAttrsBuff(string propName)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        if (team != null && team.matchAttrs != null)
        {
            return team.matchAttrs.getValue<float>(propName);
        }
        return 0f;
    }

    /// <summary>
    /// Adds every team position property of the given attribute type whose listed lineup slots
    /// include the slot this card starts in. A slot index is looked up in lineup.cardStartingIds.
    /// </summary>
    public float getAttributeCardPostionProperty(string propName, PRIVORAAttributeType attributeType)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        float sum = 0f;
        if (team != null && team.privoraCardPositionPropertys != null && team.privoraCardPositionPropertys.Length != 0)
        {
            for (int i = 0, count = team.privoraCardPositionPropertys.Length; i < count; i++)
            {
                if (team.privoraCardPositionPropertys[i].attributeType == attributeType && team.privoraCardPositionPropertys[i].formationPropertyNeedIds != null && team.privoraCardPositionPropertys[i].formationPropertyNeedIds.Length != 0)
                {
                    int[] lineupPositions = team.privoraCardPositionPropertys[i].formationPropertyNeedIds;
                    int[] startingIds = team.lineup?.cardStartingIds;
                    // With no starting lineup, this returns 0 at once and drops any sum already
                    // built from earlier properties.
                    if (startingIds == null)
                    {
                        return 0f;
                    }
                    for (int j = 0; j < lineupPositions.Length; j++)
                    {
                        int cardId = -99;
                        // Slot indexes past the end of the starting array count as "no card"
                        // (-99), so they never match.
                        if (lineupPositions[j] < startingIds.Length)
                        {
                            cardId = startingIds[lineupPositions[j]];
                        }
                        if (id == cardId)
                        {
                            sum += team.privoraCardPositionPropertys[i].getValue<float>(propName);
                        }
                    }
                }
            }
        }
        return sum;
    }

    /// <summary>
    /// Adds fetter bonuses for each fetter the server reports as active. The fetter must also be in
    /// this card's fettersAll, and it must apply to this card for the reported fetter length.
    /// </summary>
    public float getAttributeCardFetter(string propName, PRIVORAAttributeType attributeType)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        float sum = 0f;
        if (team != null && team.matchAttrs != null && team.matchAttrs.realFetterIds != null && team.matchAttrs.realFetterIds.Length != 0 && fettersAll != null && fettersAll.Length != 0)
        {
            for (int i = 0, count = team.matchAttrs.realFetterIds.Length; i < count; i++)
            {
                ServerCardFetter serverFetter = team.matchAttrs.realFetterIds[i];
                bool found = false;
                PRIVORACardFetter fetter = null;
                // Matches the server fetter to this card's own fetter row by id. The attribute row
                // used later comes from that matched row.
                for (int j = 0; j < fettersAll.Length; j++)
                {
                    if (serverFetter.id == fettersAll[j].id)
                    {
                        found = true;
                        fetter = fettersAll[j];
                        break;
                    }
                }
                int fetterLength = serverFetter.fetterLength;
                bool applies = false;
                if (found)
                {
                    // A target value of 1 for this fetter length makes the bonus apply to the card
                    // without any membership check.
                    if (fetter != null && fetter.getCardFetterAttributeTarget(fetterLength) == 1)
                    {
                        applies = true;
                    }
                    else
                    {
                        // Otherwise the bonus applies when the server lists this card's id among
                        // the fetter's cards.
                        if (serverFetter.cardIds != null && serverFetter.cardIds.Length != 0)
                        {
                            for (int k = 0; k < serverFetter.cardIds.Length; k++)
                            {
                                if (serverFetter.cardIds[k] == id)
                                {
                                    applies = true;
                                    break;
                                }
                            }
                        }
                        // As a last resort, a PRIVORACard qualifies if any of its core-game items
                        // with a positive itemId appears in the fetter's coreGameArmor ids.
                        if (!applies && serverFetter.coreGameArmor.Length != 0 && this is PRIVORACard)
                        {
                            PRIVORACard card = this as PRIVORACard;
                            if (card != null)
                            {
                                PRIVORALineupItem[] items = card.coreGameItems;
                                if (items != null && items.Length != 0)
                                {
                                    for (int k = 0; k < items.Length; k++)
                                    {
                                        if (items[k].itemId > 0)
                                        {
                                            for (int m = 0; m < serverFetter.coreGameArmor.Length; m++)
                                            {
                                                if (items[k].itemId == serverFetter.coreGameArmor[m])
                                                {
                                                    applies = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (applies)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Only the attribute row for the reported fetter length counts, and only when its
                // type matches the requested Value or Percent.
                if (applies && fetter != null)
                {
                    PRIVORACardFetterAttribute fetterAttribute = fetter.getCardFetterAttribute(fetterLength);
                    if (fetterAttribute != null && fetterAttribute.attributeType == attributeType)
                    {
                        sum += fetterAttribute.getValue<float>(propName);
                    }
                }
            }
        }
        return sum;
    }

    /// <summary>
    /// A positive fashion cloth id picks the fashion filter arrays. Zero or a negative id picks the
    /// normal ones, matching selectAssistantJerseyProperty.
    /// </summary>
    public int[] selectAssistantNeedAllPosIds(int secretaryFashionClothId)
    {
        if (secretaryFashionClothId > 0)
        {
            return assistantFashionNeedAllPosIds;
        }
        return assistantNeedAllPosIds;
    }

    public int[] selectAssistantNeedAllCountryIds(int secretaryFashionClothId)
    {
        if (secretaryFashionClothId > 0)
        {
            return assistantFashionNeedAllCountryIds;
        }
        return assistantNeedAllCountryIds;
    }

    /// <summary>
    /// Parses a comma list into assistantNeedAllPosIds and drops one empty trailing entry. For
    /// example, "3,5," splits to ["3","5",""] and gives [3,5], while "3,5" gives [3,5] too. An
    /// empty string leaves the previous array in place. Any other non-numeric entry makes int.Parse
    /// throw.
    /// </summary>
    private void assistantPropertyNeedPosIds(string posIds)
    {
        if (posIds != "")
        {
            string[] parts = posIds.Split(',');
            int count = parts.Length - 1;
            if (parts[count] != "")
            {
                count = parts.Length;
            }
            assistantNeedAllPosIds = new int[count];
            for (int i = 0; i < count; i++)
            {
                assistantNeedAllPosIds[i] = int.Parse(parts[i]);
            }
        }
    }

    /// <summary>
    /// Same parsing as assistantPropertyNeedPosIds, but writes assistantFashionNeedAllPosIds.
    /// </summary>
    private void assistantFashionPropertyNeedPosIds(string posIds)
    {
        if (posIds != "")
        {
            string[] parts = posIds.Split(',');
            int count = parts.Length - 1;
            if (parts[count] != "")
            {
                count = parts.Length;
            }
            assistantFashionNeedAllPosIds = new int[count];
            for (int i = 0; i < count; i++)
            {
                assistantFashionNeedAllPosIds[i] = int.Parse(parts[i]);
            }
        }
    }

    /// <summary>
    /// Same parsing, but writes assistantNeedAllCountryIds.
    /// </summary>
    private void assistantPropertyNeedCountryIds(string countryIds)
    {
        if (countryIds != "")
        {
            string[] parts = countryIds.Split(',');
            int count = parts.Length - 1;
            if (parts[count] != "")
            {
                count = parts.Length;
            }
            assistantNeedAllCountryIds = new int[count];
            for (int i = 0; i < count; i++)
            {
                assistantNeedAllCountryIds[i] = int.Parse(parts[i]);
            }
        }
    }

    /// <summary>
    /// Same parsing, but writes assistantFashionNeedAllCountryIds.
    /// </summary>
    private void assistantFashionPropertyNeedCountryIds(string countryIds)
    {
        if (countryIds != "")
        {
            string[] parts = countryIds.Split(',');
            int count = parts.Length - 1;
            if (parts[count] != "")
            {
                count = parts.Length;
            }
            assistantFashionNeedAllCountryIds = new int[count];
            for (int i = 0; i < count; i++)
            {
                assistantFashionNeedAllCountryIds[i] = int.Parse(parts[i]);
            }
        }
    }

    /// <summary>
    /// Returns true only when both arrays exist, have the same length, and hold the same buffIds in
    /// the same order. Two null arrays return false, so with no team buffs the societyPropertys
    /// cache rebuilds on every read.
    /// </summary>
    private bool isSameBuff(PRIVORASocietyBuff[] oldSocietyBuffs, PRIVORASocietyBuff[] newSocietyBuffs)
    {
        if (oldSocietyBuffs != null && newSocietyBuffs != null && oldSocietyBuffs.Length == newSocietyBuffs.Length)
        {
            for (int i = 0, count = oldSocietyBuffs.Length; i < count; i++)
            {
                if (oldSocietyBuffs[i].buffId != newSocietyBuffs[i].buffId)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Copies the team's current buff entries into a new array, giving a snapshot of the buff list
    /// for isSameBuff to compare against. Null team buffs become an empty array.
    /// </summary>
    private void setOldSocietyBuffs()
    {
        if (team.societyBuffs != null)
        {
            oldSocietyBuffs_ = new PRIVORASocietyBuff[team.societyBuffs.Length];
            for (int i = 0, count = team.societyBuffs.Length; i < count; i++)
            {
                oldSocietyBuffs_[i] = team.societyBuffs[i];
            }
            return;
        }
        oldSocietyBuffs_ = new PRIVORASocietyBuff[0];
    }

    /// <summary>
    /// Builds one society property row per buff in the snapshot. The cache is reused while the
    /// team's buff ids are unchanged.
    /// </summary>
    private PRIVORASocietyProperty[] societyPropertys
    {
        get
        {
            if (societyPropertyValues_ == null || !isSameBuff(oldSocietyBuffs_, team.societyBuffs))
            {
                setOldSocietyBuffs();
                societyPropertyValues_ = new PRIVORASocietyProperty[oldSocietyBuffs_.Length];
                for (int i = 0, count = oldSocietyBuffs_.Length; i < count; i++)
                {
                    // Buff ids of 0 or below load property row 9999 instead, so each slot still
                    // holds a row.
                    if (oldSocietyBuffs_[i].buffId > 0)
                    {
                        societyPropertyValues_[i] = PRIVORAEntityFactory.create<PRIVORASocietyProperty>(oldSocietyBuffs_[i].buffId);
                    }
                    else
                    {
                        societyPropertyValues_[i] = PRIVORAEntityFactory.create<PRIVORASocietyProperty>(9999);
                    }
                }
            }
            return societyPropertyValues_;
        }
    }

    /// <summary>
    /// Returns the parsed id list instead of storing it. An empty string gives an empty array.
    /// Trailing-comma handling is the same as in the assistant parsers.
    /// </summary>
    private int[] societyPropertyNeedCountryIds(string countryIds)
    {
        if (countryIds != "")
        {
            string[] parts = countryIds.Split(',');
            int count = parts.Length - 1;
            if (parts[count] != "")
            {
                count = parts.Length;
            }
            int[] ids = new int[count];
            for (int i = 0; i < count; i++)
            {
                ids[i] = int.Parse(parts[i]);
            }
            return ids;
        }
        return new int[0];
    }

    /// <summary>
    /// Same parsing as societyPropertyNeedCountryIds, for position ids.
    /// </summary>
    private int[] societyPropertyNeedPosIds(string posIds)
    {
        if (posIds != "")
        {
            string[] parts = posIds.Split(',');
            int count = parts.Length - 1;
            if (parts[count] != "")
            {
                count = parts.Length;
            }
            int[] ids = new int[count];
            for (int i = 0; i < count; i++)
            {
                ids[i] = int.Parse(parts[i]);
            }
            return ids;
        }
        return new int[0];
    }

    /// <summary>
    /// Adds every society property of the requested type that applies to this card. Several
    /// matching buffs stack. The effectValue string is a single id for Club and CardId, and a comma
    /// list for Country and CardPosition.
    /// </summary>
    public float getAttributeSociety(string propName, PRIVORAAttributeType attributeType)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        float sum = 0f;
        for (int i = 0, count = societyPropertys.Length; i < count; i++)
        {
            if (societyPropertys[i].attributeType != attributeType)
            {
                continue;
            }
            switch (societyPropertys[i].effectType)
            {
                case PRIVORASocietyPropertyEffectType.NotLimited:
                    sum += societyPropertys[i].getValue<float>(propName);
                    break;
                // For Club, effectValue must parse as one integer. A comma list here would make
                // int.Parse throw.
                case PRIVORASocietyPropertyEffectType.Club:
                    if (int.Parse(societyPropertys[i].effectValue) == cardClubId)
                    {
                        sum += societyPropertys[i].getValue<float>(propName);
                    }
                    break;
                case PRIVORASocietyPropertyEffectType.Country:
                    {
                        int[] countryIds = societyPropertyNeedCountryIds(societyPropertys[i].effectValue);
                        for (int j = 0, idCount = countryIds.Length; j < idCount; j++)
                        {
                            if (countryIds[j] == countryId)
                            {
                                sum += societyPropertys[i].getValue<float>(propName);
                                break;
                            }
                        }
                        break;
                    }
                case PRIVORASocietyPropertyEffectType.CardId:
                    if (int.Parse(societyPropertys[i].effectValue) == id)
                    {
                        sum += societyPropertys[i].getValue<float>(propName);
                    }
                    break;
                // A card matches when any of its three positions is in the list. Each buff still
                // adds only once, because of the break.
                case PRIVORASocietyPropertyEffectType.CardPosition:
                    {
                        int[] posIds = societyPropertyNeedPosIds(societyPropertys[i].effectValue);
                        for (int j = 0, idCount = posIds.Length; j < idCount; j++)
                        {
                            if ((int)footballerPosition1 == posIds[j] || (int)footballerPosition2 == posIds[j] || (int)footballerPosition3 == posIds[j])
                            {
                                sum += societyPropertys[i].getValue<float>(propName);
                                break;
                            }
                        }
                        break;
                    }
            }
        }
        return sum;
    }

    /// <summary>
    /// Same parsing as the society helpers, for tower buff country ids.
    /// </summary>
    private int[] towerBuffNeedCountryIds(string countryIds)
    {
        if (countryIds != "")
        {
            string[] parts = countryIds.Split(',');
            int count = parts.Length - 1;
            if (parts[count] != "")
            {
                count = parts.Length;
            }
            int[] ids = new int[count];
            for (int i = 0; i < count; i++)
            {
                ids[i] = int.Parse(parts[i]);
            }
            return ids;
        }
        return new int[0];
    }

    /// <summary>
    /// Same parsing as the society helpers, for tower buff position ids.
    /// </summary>
    private int[] towerBuffNeedPosIds(string posIds)
    {
        if (posIds != "")
        {
            string[] parts = posIds.Split(',');
            int count = parts.Length - 1;
            if (parts[count] != "")
            {
                count = parts.Length;
            }
            int[] ids = new int[count];
            for (int i = 0; i < count; i++)
            {
                ids[i] = int.Parse(parts[i]);
            }
            return ids;
        }
        return new int[0];
    }

    /// <summary>
    /// Same stacking rules as getAttributeSociety, but it reads team.towerAttributeBuffs directly
    /// each call, with no cache.
    /// </summary>
    public float getAttributeTower(string propName, PRIVORAAttributeType attributeType)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        float sum = 0f;
        if (team != null && team.towerAttributeBuffs != null && team.towerAttributeBuffs.Length != 0)
        {
            for (int i = 0, count = team.towerAttributeBuffs.Length; i < count; i++)
            {
                if (team.towerAttributeBuffs[i].attributeType != attributeType)
                {
                    continue;
                }
                switch (team.towerAttributeBuffs[i].effectType)
                {
                    case PRIVORATowerBuffEffectType.NotLimited:
                        sum += team.towerAttributeBuffs[i].getValue<float>(propName);
                        break;
                    case PRIVORATowerBuffEffectType.Club:
                        if (int.Parse(team.towerAttributeBuffs[i].effectValue) == cardClubId)
                        {
                            sum += team.towerAttributeBuffs[i].getValue<float>(propName);
                        }
                        break;
                    case PRIVORATowerBuffEffectType.Country:
                        {
                            int[] countryIds = towerBuffNeedCountryIds(team.towerAttributeBuffs[i].effectValue);
                            for (int j = 0, idCount = countryIds.Length; j < idCount; j++)
                            {
                                if (countryIds[j] == countryId)
                                {
                                    sum += team.towerAttributeBuffs[i].getValue<float>(propName);
                                    break;
                                }
                            }
                            break;
                        }
                    case PRIVORATowerBuffEffectType.CardId:
                        if (int.Parse(team.towerAttributeBuffs[i].effectValue) == id)
                        {
                            sum += team.towerAttributeBuffs[i].getValue<float>(propName);
                        }
                        break;
                    case PRIVORATowerBuffEffectType.CardPosition:
                        {
                            int[] posIds = towerBuffNeedPosIds(team.towerAttributeBuffs[i].effectValue);
                            for (int j = 0, idCount = posIds.Length; j < idCount; j++)
                            {
                                if ((int)footballerPosition1 == posIds[j] || (int)footballerPosition2 == posIds[j] || (int)footballerPosition3 == posIds[j])
                                {
                                    sum += team.towerAttributeBuffs[i].getValue<float>(propName);
                                    break;
                                }
                            }
                            break;
                        }
                }
            }
        }
        return sum;
    }

    /// <summary>
    /// Copies the team's star card list into starCards_. The state and starCardProperty getters
    /// call it only while starCards_ is null, so later changes to the team list are not seen by
    /// this instance.
    /// </summary>
    private void setStarCards()
    {
        if (team.starCards != null)
        {
            starCards_ = new PRIVORAStarCard[team.starCards.Length];
            for (int i = 0, count = team.starCards.Length; i < count; i++)
            {
                starCards_[i] = team.starCards[i];
            }
            return;
        }
        starCards_ = new PRIVORAStarCard[0];
    }

    /// <summary>
    /// Star-card state of this card: the state of the first entry whose cardId equals id, or 0 when
    /// there is none. The result is cached after the first read.
    /// </summary>
    public int state
    {
        get
        {
            if (state_ == -1)
            {
                if (starCards_ == null)
                {
                    setStarCards();
                }
                for (int i = 0, count = starCards_.Length; i < count; i++)
                {
                    if (starCards_[i].cardId == id)
                    {
                        state_ = starCards_[i].state;
                        break;
                    }
                }
                if (state_ == -1)
                {
                    state_ = 0;
                }
            }
            return state_;
        }
    }

    /// <summary>
    /// Finds this card's star card property. When none is found, it uses a blank property with
    /// haveValue false, which getAttributeStarCard then ignores.
    /// </summary>
    private PRIVORAStarCardProperty starCardProperty
    {
        get
        {
            if (starCardProperty_ == null)
            {
                if (starCards_ == null)
                {
                    setStarCards();
                }
                for (int i = 0, count = starCards_.Length; i < count; i++)
                {
                    if (starCards_[i].cardId == id)
                    {
                        starCardProperty_ = starCards_[i].starCardProperty;
                        break;
                    }
                }
                if (starCardProperty_ == null)
                {
                    starCardProperty_ = new PRIVORAStarCardProperty();
                    starCardProperty_.haveValue = false;
                }
            }
            return starCardProperty_;
        }
    }

    /// <summary>
    /// At most one star-card bonus applies. It is returned as soon as its effect matches this card.
    /// Country and CardPosition use the property's prepared starCardBuffNeedPropertyNeedIds instead
    /// of parsing effectValue.
    /// </summary>
    public float getAttributeStarCard(string propName, PRIVORAAttributeType attributeType)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        if (starCardProperty != null && starCardProperty.haveValue && starCardProperty.attributeType == attributeType)
        {
            switch (starCardProperty.effectType)
            {
                case PRIVORAStarCardPropertyEffectType.NotLimited:
                    return starCardProperty.getValue<float>(propName);
                case PRIVORAStarCardPropertyEffectType.Club:
                    if (int.Parse(starCardProperty.effectValue) == cardClubId)
                    {
                        return starCardProperty.getValue<float>(propName);
                    }
                    break;
                case PRIVORAStarCardPropertyEffectType.Country:
                    {
                        int[] countryIds = starCardProperty.starCardBuffNeedPropertyNeedIds;
                        for (int i = 0, count = countryIds.Length; i < count; i++)
                        {
                            if (countryIds[i] == countryId)
                            {
                                return starCardProperty.getValue<float>(propName);
                            }
                        }
                        break;
                    }
                case PRIVORAStarCardPropertyEffectType.CardId:
                    if (int.Parse(starCardProperty.effectValue) == id)
                    {
                        return starCardProperty.getValue<float>(propName);
                    }
                    break;
                case PRIVORAStarCardPropertyEffectType.CardPosition:
                    {
                        int[] posIds = starCardProperty.starCardBuffNeedPropertyNeedIds;
                        for (int i = 0, count = posIds.Length; i < count; i++)
                        {
                            if ((int)footballerPosition1 == posIds[i] || (int)footballerPosition2 == posIds[i] || (int)footballerPosition3 == posIds[i])
                            {
                                return starCardProperty.getValue<float>(propName);
                            }
                        }
                        break;
                    }
                default:
                    return 0f;
            }
        }
        return 0f;
    }

    /// <summary>
    /// Returns the team set by setTeam, or else the current player club, which is then cached.
    /// Passing null to setTeam brings back the fallback on the next read.
    /// </summary>
    public PRIVORATeamData team
    {
        get
        {
            if (team_ == null)
            {
                team_ = DFCGM.current.PRIVORAPlayerClub;
            }
            return team_;
        }
    }

    /// <summary>
    /// Lets a caller work out bonuses against another team's data. The cached society, star and
    /// formation lookups are not cleared by this call.
    /// </summary>
    public void setTeam(PRIVORATeamData team)
    {
        team_ = team;
    }

    /// <summary>
    /// While isSelf is true, reading the getter copies the team's cloth id over any set value.
    /// </summary>
    public int newSecretaryClothId
    {
        get
        {
            if (isSelf)
            {
                newSecretaryClothId_ = team.secretaryClothId;
            }
            return newSecretaryClothId_;
        }
        set
        {
            newSecretaryClothId_ = value;
        }
    }

    /// <summary>
    /// Fashion version of newSecretaryClothId, controlled by isSelfFashion.
    /// </summary>
    public int newSecretaryFashionClothId
    {
        get
        {
            if (isSelfFashion)
            {
                newSecretaryFashionClothId_ = team.secretaryFashionClothId;
            }
            return newSecretaryFashionClothId_;
        }
        set
        {
            newSecretaryFashionClothId_ = value;
        }
    }

    public PRIVORAAssistantJerseyPropertyFashion selectAssistantJerseyProperty(int secretaryFashionClothId)
    {
        // A positive fashion cloth id selects the fashion jersey property; otherwise the normal one.
        if (secretaryFashionClothId > 0)
        {
            return assistantJerseyPropertyFashion;
        }
        return assistantJerseyProperty;
    }

    /// <summary>
    /// Loads the normal jersey property through jersey row oldSecretaryClothId. Cloth ids -99 and 0
    /// are replaced with 9999. The row is reloaded only when the cloth id changes. Every read also
    /// re-parses the Country or CardPosition id filter into assistantNeedAll* as a side effect.
    /// </summary>
    public PRIVORAAssistantJerseyPropertyFashion assistantJerseyProperty
    {
        get
        {
            if (propertyValue_ == null || oldSecretaryClothId != newSecretaryClothId)
            {
                oldSecretaryClothId = newSecretaryClothId;
                if (oldSecretaryClothId == -99 || oldSecretaryClothId == 0)
                {
                    oldSecretaryClothId = 9999;
                }
                int propertyId = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(oldSecretaryClothId).property;
                propertyValue_ = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyPropertyFashion>(propertyId);
            }
            // These filter arrays are only refreshed here. getAttributeAssistantJersey reads the
            // property before it reads them, so they match the current property.
            if (propertyValue_.effectType == PRIVORAAssistantPropertyEffectType.CardPosition)
            {
                assistantPropertyNeedPosIds(propertyValue_.effectValue);
            }
            if (propertyValue_.effectType == PRIVORAAssistantPropertyEffectType.Country)
            {
                assistantPropertyNeedCountryIds(propertyValue_.effectValue);
            }
            return propertyValue_;
        }
    }

    /// <summary>
    /// At most one normal-jersey bonus applies. The filters for Country and CardPosition come from
    /// the arrays that the assistantJerseyProperty getter just refreshed.
    /// </summary>
    public float getAttributeAssistantJersey(string propName, PRIVORAAttributeType attributeType)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        if (assistantJerseyProperty.attributeType == attributeType)
        {
            switch (assistantJerseyProperty.effectType)
            {
                case PRIVORAAssistantPropertyEffectType.NotLimited:
                    return assistantJerseyProperty.getValue<float>(propName);
                case PRIVORAAssistantPropertyEffectType.Club:
                    if (int.Parse(assistantJerseyProperty.effectValue) == cardClubId)
                    {
                        return assistantJerseyProperty.getValue<float>(propName);
                    }
                    break;
                case PRIVORAAssistantPropertyEffectType.Country:
                    {
                        int[] countryIds = assistantNeedAllCountryIds;
                        for (int i = 0, count = countryIds.Length; i < count; i++)
                        {
                            if (countryIds[i] == countryId)
                            {
                                return assistantJerseyProperty.getValue<float>(propName);
                            }
                        }
                        break;
                    }
                case PRIVORAAssistantPropertyEffectType.CardId:
                    if (int.Parse(assistantJerseyProperty.effectValue) == id)
                    {
                        return assistantJerseyProperty.getValue<float>(propName);
                    }
                    break;
                case PRIVORAAssistantPropertyEffectType.CardPosition:
                    {
                        int[] posIds = assistantNeedAllPosIds;
                        for (int i = 0, count = posIds.Length; i < count; i++)
                        {
                            if ((int)footballerPosition1 == posIds[i] || (int)footballerPosition2 == posIds[i] || (int)footballerPosition3 == posIds[i])
                            {
                                return assistantJerseyProperty.getValue<float>(propName);
                            }
                        }
                        break;
                    }
                default:
                    return 0f;
            }
        }
        return 0f;
    }

    /// <summary>
    /// Fashion version of the jersey lookup. It does a linear search of the cached jersey and
    /// property tables instead of calling the factory. If the cloth id or property id is not found,
    /// propertyFashionValue_ keeps its previous row.
    /// </summary>
    public PRIVORAAssistantJerseyPropertyFashion assistantJerseyPropertyFashion
    {
        get
        {
            if (propertyFashionValue_ == null || oldSecretaryFashionClothId != newSecretaryFashionClothId)
            {
                oldSecretaryFashionClothId = newSecretaryFashionClothId;
                if (oldSecretaryFashionClothId == -99 || oldSecretaryFashionClothId == 0)
                {
                    oldSecretaryFashionClothId = 9999;
                }
                PRIVORAAssistantJerseyFashion[] jerseys = DFCGM.current.cacheTablePRIVORAAssistantJerseyFashion;
                PRIVORAAssistantJerseyPropertyFashion[] properties = DFCGM.current.cacheTablePRIVORAAssistantJerseyPropertyFashion;
                int propertyId = -1;
                for (int i = 0; i < jerseys.Length; i++)
                {
                    if (jerseys[i].id == oldSecretaryFashionClothId)
                    {
                        propertyId = jerseys[i].property;
                        break;
                    }
                }
                // A propertyId of -1 means the cloth id was not in the jersey table, so the
                // property search is skipped.
                if (propertyId != -1)
                {
                    for (int i = 0; i < properties.Length; i++)
                    {
                        if (properties[i].id == propertyId)
                        {
                            propertyFashionValue_ = properties[i];
                            break;
                        }
                    }
                }
            }
            // Refreshes assistantFashionNeedAll* on every read, as the normal jersey getter does.
            if (propertyFashionValue_.effectType == PRIVORAAssistantPropertyEffectType.CardPosition)
            {
                assistantFashionPropertyNeedPosIds(propertyFashionValue_.effectValue);
            }
            if (propertyFashionValue_.effectType == PRIVORAAssistantPropertyEffectType.Country)
            {
                assistantFashionPropertyNeedCountryIds(propertyFashionValue_.effectValue);
            }
            return propertyFashionValue_;
        }
    }

    /// <summary>
    /// Mirrors getAttributeAssistantJersey, but uses the fashion property and the fashion filter
    /// arrays.
    /// </summary>
    public float getAttributeAssistantJerseyFashion(string propName, PRIVORAAttributeType attributeType)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        if (assistantJerseyPropertyFashion.attributeType == attributeType)
        {
            switch (assistantJerseyPropertyFashion.effectType)
            {
                case PRIVORAAssistantPropertyEffectType.NotLimited:
                    return assistantJerseyPropertyFashion.getValue<float>(propName);
                case PRIVORAAssistantPropertyEffectType.Club:
                    if (int.Parse(assistantJerseyPropertyFashion.effectValue) == cardClubId)
                    {
                        return assistantJerseyPropertyFashion.getValue<float>(propName);
                    }
                    break;
                case PRIVORAAssistantPropertyEffectType.Country:
                    {
                        int[] countryIds = assistantFashionNeedAllCountryIds;
                        for (int i = 0, count = countryIds.Length; i < count; i++)
                        {
                            if (countryIds[i] == countryId)
                            {
                                return assistantJerseyPropertyFashion.getValue<float>(propName);
                            }
                        }
                        break;
                    }
                case PRIVORAAssistantPropertyEffectType.CardId:
                    if (int.Parse(assistantJerseyPropertyFashion.effectValue) == id)
                    {
                        return assistantJerseyPropertyFashion.getValue<float>(propName);
                    }
                    break;
                case PRIVORAAssistantPropertyEffectType.CardPosition:
                    {
                        int[] posIds = assistantFashionNeedAllPosIds;
                        for (int i = 0, count = posIds.Length; i < count; i++)
                        {
                            if ((int)footballerPosition1 == posIds[i] || (int)footballerPosition2 == posIds[i] || (int)footballerPosition3 == posIds[i])
                            {
                                return assistantJerseyPropertyFashion.getValue<float>(propName);
                            }
                        }
                        break;
                    }
                default:
                    return 0f;
            }
        }
        return 0f;
    }

    /// <summary>
    /// While formationIsSelf is true, reading this copies the team's formation id, or -99 when the
    /// team has no formation buff.
    /// </summary>
    public int newFormationId
    {
        get
        {
            if (formationIsSelf)
            {
                if (team.formationBuff != null)
                {
                    newFormationId_ = team.formationBuff.formationId;
                }
                else
                {
                    newFormationId_ = -99;
                }
            }
            return newFormationId_;
        }
        set
        {
            newFormationId_ = value;
        }
    }

    /// <summary>
    /// Returns all formation property rows for the current formation. Each read also rebuilds the
    /// four formationNeedAll* arrays from those rows' need ids and clears the club's
    /// refreshFormationEffective flag.
    /// </summary>
    public PRIVORAFormationProperty[] formationProperty
    {
        get
        {
            // The formation properties are rebuilt when the cache is empty, when the formation id
            // or its effectiveness has changed, or when the club flag asks for it. At the end of this getter the flag
            // is set back to false, so only the first card that reads it after a change sees it
            // set.
            bool formationEffective = team.formationBuff != null && team.formationBuff.isEffective;
            if (formationPropertyValues_ == null || formationPropertyValues_.Length == 0 || oldFormationId != newFormationId || oldFormationEffective_ != formationEffective || DFCGM.current.PRIVORAPlayerClub.refreshFormationEffective)
            {
                oldFormationEffective_ = formationEffective;
                oldFormationId = newFormationId;
                // Formation ids -99 and -1 are mapped to 9999 before the formation table is
                // searched.
                if (oldFormationId == -99 || oldFormationId == -1)
                {
                    oldFormationId = 9999;
                }
                int propertyTypeId = -1;
                PRIVORAFormation[] formations = DFCGM.current.cacheTablePRIVORAFormation;
                for (int i = 0; i < formations.Length; i++)
                {
                    if (formations[i].id == oldFormationId)
                    {
                        propertyTypeId = formations[i].formationProperty;
                        break;
                    }
                }
                // With no buff, or a buff that is not effective, the property type is forced to
                // 9999 whatever formation was found.
                if (team.formationBuff == null)
                {
                    propertyTypeId = 9999;
                }
                else
                {
                    PRIVORAFormationBuff formationBuff = team.formationBuff;
                    if (formationBuff == null || !formationBuff.isEffective)
                    {
                        propertyTypeId = 9999;
                    }
                }
                // Collects every property row whose typeId matches, so one formation can give
                // several rows.
                tempPRIVORAFormationProperty.Clear();
                PRIVORAFormationProperty[] properties = DFCGM.current.cacheTablePRIVORAFormationProperty;
                for (int i = 0; i < properties.Length; i++)
                {
                    if (properties[i].typeId == propertyTypeId)
                    {
                        tempPRIVORAFormationProperty.Add(properties[i]);
                    }
                }
                formationPropertyValues_ = tempPRIVORAFormationProperty.ToArray();
            }
            // Need ids are grouped by effect type into the scratch lists. NotLimited and Club rows
            // add nothing here.
            for (int i = 0; i < formationPropertyValues_.Length; i++)
            {
                int[] needIds = formationPropertyValues_[i].formationPropertyNeedIds;
                switch (formationPropertyValues_[i].effectType)
                {
                    case PRIVORAFormationPropertyEffectType.Country:
                        for (int j = 0, count = needIds.Length; j < count; j++)
                        {
                            formationNeedAllCountryIdsList.Add(needIds[j]);
                        }
                        break;
                    case PRIVORAFormationPropertyEffectType.CardPosition:
                        for (int j = 0, count = needIds.Length; j < count; j++)
                        {
                            formationNeedAllCardPosIdsList.Add(needIds[j]);
                        }
                        break;
                    case PRIVORAFormationPropertyEffectType.CardId:
                        for (int j = 0, count = needIds.Length; j < count; j++)
                        {
                            formationNeedAllCardIdsList.Add(needIds[j]);
                        }
                        break;
                    case PRIVORAFormationPropertyEffectType.FormationPosition:
                        for (int j = 0, count = needIds.Length; j < count; j++)
                        {
                            formationNeedAllLineupPosIdsList.Add(needIds[j]);
                        }
                        break;
                }
            }
            // Copying the scratch lists and then clearing them means each read starts again from
            // empty lists, so the arrays reflect only the current rows.
            formationNeedAllCountryIds = formationNeedAllCountryIdsList.ToArray();
            formationNeedAllCardIds = formationNeedAllCardIdsList.ToArray();
            formationNeedAllCardPosIds = formationNeedAllCardPosIdsList.ToArray();
            formationNeedAllLineupPosIds = formationNeedAllLineupPosIdsList.ToArray();
            formationNeedAllCountryIdsList.Clear();
            formationNeedAllCardIdsList.Clear();
            formationNeedAllCardPosIdsList.Clear();
            formationNeedAllLineupPosIdsList.Clear();
            DFCGM.current.PRIVORAPlayerClub.refreshFormationEffective = false;
            return formationPropertyValues_;
        }
    }

    /// <summary>
    /// Unlike society and tower, only the first applicable formation row counts. The method returns
    /// on that match, and a Club, Country, CardId or position row that does not match moves on to
    /// the next row.
    /// </summary>
    public float getAttributeFormation(string propName, PRIVORAAttributeType attributeType)
    {
        if (team != null && team.getClubBattle)
        {
            return 0f;
        }
        // Each use of formationProperty here reruns its getter, so the need-id arrays are rebuilt
        // and the refresh flag is cleared on every access.
        for (int i = 0, count = formationProperty.Length; i < count; i++)
        {
            if (formationProperty[i].attributeType != attributeType)
            {
                continue;
            }
            switch (formationProperty[i].effectType)
            {
                case PRIVORAFormationPropertyEffectType.NotLimited:
                    return formationProperty[i].getValue<float>(propName);
                case PRIVORAFormationPropertyEffectType.Club:
                    if (int.Parse(formationProperty[i].effectValue) == cardClubId)
                    {
                        return formationProperty[i].getValue<float>(propName);
                    }
                    break;
                case PRIVORAFormationPropertyEffectType.Country:
                    {
                        int[] countryIds = formationProperty[i].formationPropertyNeedIds;
                        for (int j = 0, idCount = countryIds.Length; j < idCount; j++)
                        {
                            if (countryIds[j] == countryId)
                            {
                                return formationProperty[i].getValue<float>(propName);
                            }
                        }
                        break;
                    }
                case PRIVORAFormationPropertyEffectType.CardId:
                    {
                        int[] cardIds = formationProperty[i].formationPropertyNeedIds;
                        for (int j = 0, idCount = cardIds.Length; j < idCount; j++)
                        {
                            if (cardIds[j] == id)
                            {
                                return formationProperty[i].getValue<float>(propName);
                            }
                        }
                        break;
                    }
                case PRIVORAFormationPropertyEffectType.CardPosition:
                    {
                        int[] posIds = formationProperty[i].formationPropertyNeedIds;
                        for (int j = 0, idCount = posIds.Length; j < idCount; j++)
                        {
                            if ((int)footballerPosition1 == posIds[j] || (int)footballerPosition2 == posIds[j] || (int)footballerPosition3 == posIds[j])
                            {
                                return formationProperty[i].getValue<float>(propName);
                            }
                        }
                        break;
                    }
                // FormationPosition matches when this card is the one starting in one of the
                // listed lineup slots. It returns 0 at once if there is no starting lineup.
                case PRIVORAFormationPropertyEffectType.FormationPosition:
                    {
                        int[] lineupPositions = formationProperty[i].formationPropertyNeedIds;
                        int[] startingIds = team.lineup?.cardStartingIds;
                        if (startingIds == null)
                        {
                            return 0f;
                        }
                        for (int j = 0, idCount = lineupPositions.Length; j < idCount; j++)
                        {
                            int cardId = -99;
                            if (lineupPositions[j] < startingIds.Length)
                            {
                                cardId = startingIds[lineupPositions[j]];
                            }
                            if (id == cardId)
                            {
                                return formationProperty[i].getValue<float>(propName);
                            }
                        }
                        break;
                    }
                // Any other effect type stops the search and returns 0, even if later rows would
                // match.
                default:
                    return 0f;
            }
        }
        return 0f;
    }

    /// <summary>
    /// Final attribute = floor(base * (1 + sum of Percent bonuses / 100) + sum of Value bonuses).
    /// For example, base 80 with Percent bonuses totalling 10 and Value bonuses totalling 5 gives
    /// floor(80 * 1.1 + 5) = 93. The match-attrs buff counts as a percent. The three coach buffs
    /// count only as flat values. Armor from getAttributeArmor is not part of this sum.
    /// </summary>
    public int getAttributeSum(string propName)
    {
        return (int)Mathf.Floor(getAttribute(propName) * (1f + (getArrtibuteCoreGameArmor(propName, PRIVORAAttributeType.Percent)
            + getAttributeAssistantJersey(propName, PRIVORAAttributeType.Percent)
            + getAttributeAssistantJerseyFashion(propName, PRIVORAAttributeType.Percent)
            + getAttributeFormation(propName, PRIVORAAttributeType.Percent)
            + getAttributeSociety(propName, PRIVORAAttributeType.Percent)
            + getAttributeTower(propName, PRIVORAAttributeType.Percent)
            + getAttributeStarCard(propName, PRIVORAAttributeType.Percent)
            + getMatchAttrsBuff(propName)
            + getAttributeCardPostionProperty(propName, PRIVORAAttributeType.Percent)
            + getAttributeCardFetter(propName, PRIVORAAttributeType.Percent)) / 100f)
            + getArrtibuteCoreGameArmor(propName, PRIVORAAttributeType.Value)
            + getAttributeAssistantJersey(propName, PRIVORAAttributeType.Value)
            + getAttributeAssistantJerseyFashion(propName, PRIVORAAttributeType.Value)
            + getAttributeFormation(propName, PRIVORAAttributeType.Value)
            + getAttributeSociety(propName, PRIVORAAttributeType.Value)
            + getAttributeTower(propName, PRIVORAAttributeType.Value)
            + getAttributeStarCard(propName, PRIVORAAttributeType.Value)
            + getChiefCoachBuff(propName)
            + getAssistantCoachBuff(propName)
            + getRentCoachBuff(propName)
            + getAttributeCardPostionProperty(propName, PRIVORAAttributeType.Value)
            + getAttributeCardFetter(propName, PRIVORAAttributeType.Value));
    }

    /// <summary>
    /// Weighted ability: the sum of speed and shootStrength at 0.02 each, plus the sum of eight
    /// position-specific attributes at 0.1 each. Each weighted sum is truncated toward zero on its
    /// own, so 64.7 counts as 64. A negative skillAbility adds 0, and any other value is added as
    /// it is. A card with GK in any of its three positions uses the goalkeeper list.
    /// </summary>
    [PRIVORAIgnore]
    public int newAbilityValue
    {
        get
        {
            if (footballerPosition1 == PRIVORACardPostion.GK || footballerPosition2 == PRIVORACardPostion.GK || footballerPosition3 == PRIVORACardPostion.GK)
            {
                // Every name here calls getAttributeSum, which runs all the bonus getters again,
                // so one ability read repeats the full bonus calculation ten times.
                return (int)AttributeNamesSpeedStrenth.Sum(name => getAttributeSum(name) * 0.02f)
                    + (int)AttributeNamesGK.Sum(name => getAttributeSum(name) * 0.1f)
                    + (skillAbility < 0 ? 0 : skillAbility);
            }
            return (int)AttributeNamesSpeedStrenth.Sum(name => getAttributeSum(name) * 0.02f)
                + (int)AttributeNamesNotGK.Sum(name => getAttributeSum(name) * 0.1f)
                + (skillAbility < 0 ? 0 : skillAbility);
        }
    }

    /// <summary>
    /// Scales newAbilityValue by the best position-cut factor for formation slot formationIdx and
    /// truncates the result. For example, 120 * 0.8 = 96. An index of -1 returns the unscaled
    /// ability.
    /// </summary>
    public int getAbilityValueByFormation(PRIVORAFormation formation, int formationIdx = -1)
    {
        int ability = newAbilityValue;
        if (formationIdx > -1)
        {
            // The cut matrix is loaded on every call. Its row is the slot's position and its
            // columns are card positions, both shifted to start at 0.
            List<List<float>> positionCut = PRIVORATableReader.LoadMatrix("PRIVORAData/PRIVORATables/PRIVORAPositioncut", 1);
            int row = (int)formation.positions[formationIdx].cardPosition - 1;
            int column1 = (int)footballerPosition1 - 1;
            float cut = positionCut[row][column1];
            float cut2 = 0f;
            if (footballerPosition2 != 0)
            {
                int column2 = (int)footballerPosition2 - 1;
                cut2 = positionCut[row][column2];
            }
            float cut3 = 0f;
            if (footballerPosition3 != 0)
            {
                int column3 = (int)footballerPosition3 - 1;
                cut3 = positionCut[row][column3];
            }
            // Keeps the largest cut among the card's positions. Missing second and third positions
            // count as 0, so the first position's cut is always the floor. For example, cuts 0.8,
            // 1.0 and none give 1.0.
            if (cut2 > cut)
            {
                cut = cut2;
            }
            if (cut3 > cut)
            {
                cut = cut3;
            }
            ability = (int)(ability * cut);
        }
        return ability;
    }

    /// <summary>
    /// Returns the same best cut factor as getAbilityValueByFormation without applying it. An index
    /// of -1 returns 0 instead of 1.
    /// </summary>
    public float getPositionCutByFormation(PRIVORAFormation formation, int formationIdx = -1)
    {
        float cut = 0f;
        if (formationIdx > -1)
        {
            List<List<float>> positionCut = PRIVORATableReader.LoadMatrix("PRIVORAData/PRIVORATables/PRIVORAPositioncut", 1);
            int row = (int)formation.positions[formationIdx].cardPosition - 1;
            int column1 = (int)footballerPosition1 - 1;
            cut = positionCut[row][column1];
            float cut2 = 0f;
            if (footballerPosition2 != 0)
            {
                int column2 = (int)footballerPosition2 - 1;
                cut2 = positionCut[row][column2];
            }
            float cut3 = 0f;
            if (footballerPosition3 != 0)
            {
                int column3 = (int)footballerPosition3 - 1;
                cut3 = positionCut[row][column3];
            }
            if (cut2 > cut)
            {
                cut = cut2;
            }
            if (cut3 > cut)
            {
                cut = cut3;
            }
        }
        return cut;
    }

    /// <summary>
    /// All steps-attribute rows for this card's stepsAttributeTypeId, ordered by id. A type id of 0
    /// keeps the whole table unfiltered and unsorted.
    /// </summary>
    protected PRIVORACardStepsAttribute[] cardStepsAttributes
    {
        get
        {
            if (cardStepsAttributes_ == null)
            {
                cardStepsAttributes_ = PRIVORAEntityFactory.createBySource<PRIVORACardStepsAttribute>();
                if (stepsAttributeTypeId != 0)
                {
                    cardStepsAttributes_ = cardStepsAttributes_
                        .Where(attribute => attribute.typeId == stepsAttributeTypeId)
                        .OrderBy(attribute => attribute.id)
                        .ToArray();
                }
                // LINQ's ToArray never returns null. So this warning path can only run when the
                // filter was skipped and the table itself came back null.
                if (cardStepsAttributes_ == null)
                {
                    cardStepsAttributes_ = new PRIVORACardStepsAttribute[0];
                    Debug.LogWarning(string.Format("PRIVORACard::cardStepsAttributes:stepsAttributeTypeId=={0} is not found!", stepsAttributeTypeId));
                }
            }
            return cardStepsAttributes_;
        }
    }

    /// <summary>
    /// Row for the current steps value, cached until steps changes. When no row exists, a blank row
    /// is used and a warning is logged.
    /// </summary>
    public PRIVORACardStepsAttribute cardStepsAttribute
    {
        get
        {
            // Writes the default back into the field, so -99 is seen only once.
            if (steps == -99)
            {
                steps = 1;
            }
            if (cardStepsAttribute_ == null || cardStepsAttribute_.steps != steps)
            {
                cardStepsAttribute_ = cardStepsAttributes.FirstOrDefault(attribute => attribute.steps == steps);
                if (cardStepsAttribute_ == null)
                {
                    cardStepsAttribute_ = new PRIVORACardStepsAttribute();
                    Debug.LogWarning(string.Format("PRIVORACard::cardStepsAttribute:card id=={0} stepsAttributeTypeId=={1} steps=={2} is not found!", id, stepsAttributeTypeId, steps));
                }
            }
            return cardStepsAttribute_;
        }
    }

    protected PRIVORACardStar[] cardStars
    {
        get
        {
            if (cardStars_ == null)
            {
                cardStars_ = PRIVORAEntityFactory.createBySource<PRIVORACardStar>();
                cardStars_ = cardStars_.Where(cardStarItem => cardStarItem.typeId == starTypeId).ToArray();
            }
            return cardStars_;
        }
    }

    /// <summary>
    /// Row for the current star value among this card's star type rows. When no row matches, the
    /// result is null and the lookup runs again on the next read.
    /// </summary>
    public PRIVORACardStar cardStar
    {
        get
        {
            // -99 means "not set" and is reset to 1. The lookup uses the card's current star.
            if (star == -99)
            {
                star = 1;
            }
            if (cardStar_ == null || cardStar_.star != star)
            {
                cardStar_ = cardStars.FirstOrDefault(cardStarItem => cardStarItem.star == star);
            }
            return cardStar_;
        }
    }

    /// <summary>
    /// Whole attribute factor table, loaded once and shared by all cards.
    /// </summary>
    public static PRIVORACardAttributeFactor[] CardAttributeFactors
    {
        get
        {
            if (cardAttributeFactors_ == null)
            {
                cardAttributeFactors_ = PRIVORAEntityFactory.createBySource<PRIVORACardAttributeFactor>();
            }
            return cardAttributeFactors_;
        }
    }

    /// <summary>
    /// Whole golden rote table, loaded once and shared by all cards.
    /// </summary>
    public static PRIVORAGoldenRote[] GoldenRotes
    {
        get
        {
            if (goldenRotes_ == null)
            {
                goldenRotes_ = PRIVORAEntityFactory.createBySource<PRIVORAGoldenRote>();
            }
            return goldenRotes_;
        }
    }

    /// <summary>
    /// Base value of the named attribute property before any bonus, read by name through getValue.
    /// </summary>
    public int getAttribute(string propName)
    {
        return (int)Mathf.Floor(this.getValue<int>(propName));
    }

    /// <summary>
    /// Applies the same best position cut as getAbilityValueByFormation, but to one attribute's
    /// getAttributeSum. For example, 93 * 0.8 = 74.4 becomes 74. An index of -1 returns the sum
    /// unchanged.
    /// </summary>
    public int getAttributeByFormation(string propName, PRIVORAFormation formation, int formationIdx = -1)
    {
        int value = getAttributeSum(propName);
        if (formationIdx > -1)
        {
            List<List<float>> positionCut = PRIVORATableReader.LoadMatrix("PRIVORAData/PRIVORATables/PRIVORAPositioncut", 1);
            int row = (int)formation.positions[formationIdx].cardPosition - 1;
            int column1 = (int)footballerPosition1 - 1;
            float cut = positionCut[row][column1];
            float cut2 = 0f;
            if (footballerPosition2 != 0)
            {
                int column2 = (int)footballerPosition2 - 1;
                cut2 = positionCut[row][column2];
            }
            float cut3 = 0f;
            if (footballerPosition3 != 0)
            {
                int column3 = (int)footballerPosition3 - 1;
                cut3 = positionCut[row][column3];
            }
            if (cut2 > cut)
            {
                cut = cut2;
            }
            if (cut3 > cut)
            {
                cut = cut3;
            }
            value = (int)(value * cut);
        }
        return value;
    }
}
