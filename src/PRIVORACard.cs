using UnityEngine;
using DG.Tweening;
using System;
[Serializable]
[PRIVORASyncAll]
public class PRIVORACard : PRIVORACardBase

{
	/// <summary>
	/// Cache for the stepsLayer property. It is rebuilt whenever its id no longer matches steps.
	/// </summary>
	private PRIVORAStepsLayer stepsLayer_;

	[PRIVORAAsyncResponse]
	public int energyRate = -99;

	public int useNum=-99;
	[PRIVORAAsyncResponse]

	public int cardPrice = -99;

	[PRIVORATableCol]
	public int skillId5;


	[PRIVORAIgnore]
	public PRIVORAStepsLayer stepsLayer {
		get {
			// The cache is refreshed when it is empty or when steps has changed since the last
			// read. If steps goes from 2 to 3, for example, the next read creates a new layer for
			// 3 rather than returning the stale one.
			if (stepsLayer_ == null || stepsLayer_.id != steps)
				stepsLayer_ = PRIVORAEntityFactory.create<PRIVORAStepsLayer> (steps);
			return stepsLayer_;
		}
	}

	[PRIVORATableCol]
	public int beginStar;

	[PRIVORAAsyncResponse]
	public int lockClubId = -99;


	[PRIVORAAsyncResponse]
	public int firstCard = -99;

	[PRIVORATableCol]
	public int displayLevelLimit;
	[PRIVORATableCol]
	public int height;
	[PRIVORATableCol]
	public int weight;
	[PRIVORATableCol]
	public string birthday;
	[PRIVORATableCol]
	public string displayAttack;
	[PRIVORATableCol]
	public string displayTech;
	[PRIVORATableCol]
	public string displayDefence;




	[PRIVORATableCol]
	public int callMoney;

	/// <summary>
	/// Reads depend on the current language. With English they return enTipsMemo, otherwise the
	/// stored tipsMemo_. The setter only writes tipsMemo_, so under English a value just set is not
	/// what the getter returns.
	/// </summary>
	[PRIVORATableCol]
	public string tipsMemo {
		get {
			if (CMM.current.useSystemLanguage == SystemLanguage.English) {
				return enTipsMemo;
			}
			return tipsMemo_;
		}
		set {
			tipsMemo_ = value;
		}
	}

	[PRIVORATableCol]
	public string enTipsMemo;
	private string tipsMemo_;



	PRIVORAStepsLayer[] stepLayers_;

	// 是否有多余的装备不能穿戴
	public bool isHasArmorNoWear ()
	{
		// Stops at the first armor in the array that meets all three conditions: the card's level
		// has reached its limitLevel, it is not worn in slot i + 1, and the player's club owns it.
		// An empty armors array returns false. Slots are 1-based, so armors[0] is checked against
		// slot 1.
		bool hasUnwornArmor = false;
		for (int i = 0; i < armors.Length; i++) {
			PRIVORAArmor armor = armors [i];
			// Ownership is looked up for every armor, even ones that fail the level check below.
			bool hasArmor = DFCGM.current.PRIVORAPlayerClub.exist (PRIVORAClassType.PRIVORAArmor, armor.id);
			if (level >= armor.limitLevel) {
				if (!isWearing (armor, i + 1)) {
					if (hasArmor) {
						hasUnwornArmor = true;
						break;
					}
				}
			}
		}
		return hasUnwornArmor;
	}
	public PRIVORACard ShallowCopy ()
	{
		// MemberwiseClone copies fields one level deep. Arrays such as coreGameItems stay shared,
		// so writing into a slot of the copy's array also changes the original.
		return (PRIVORACard)this.MemberwiseClone ();
	}


	/// <summary>
	/// Gives 1 while useNum is below useNumMax and 0 once it reaches or passes it. With useNum 2
	/// and useNumMax 3 this yields 1. With useNum 3 it yields 0.
	/// </summary>
	public int useFlag {
		get {
			if (useNum < useNumMax) {
				return 1;
			} else {
				return 0;
			}
		}
	}

	public int useNumMax;

	[PRIVORAAsyncResponse]
	public PRIVORALineupItem[] coreGameItems;


	/// <summary>
	/// Running total for getArrtibuteCoreGameArmor. It is set back to 0 before that method returns,
	/// so each call starts from zero.
	/// </summary>
	private float currentValue ;
	private int returnValue;
	/// <summary>
	/// Sums the float property named propName over every filled core game armor slot whose
	/// attributeType matches. The total is then truncated toward zero. Two armors giving 1.6 and
	/// 2.7 add to 4.3 and return 4. A null coreGameItems array, or no matching slot, returns 0.
	/// </summary>
	public override int getArrtibuteCoreGameArmor (string propName, PRIVORAAttributeType attributeType)
	{

		if (coreGameItems != null) {
			for (int i = 0; i < coreGameItems.Length; i++) {
				// A slot counts as filled only when its id is positive. Only items typed as core
				// game armor are read.
				if (coreGameItems [i].id > 0 && coreGameItems [i].itemType == PRIVORAClassType.PRIVORACoreGameArmor) {
					// The armor definition is looked up by the slot's itemId, not by its id. A
					// null result is skipped.
					PRIVORACoreGameArmor cg = PRIVORAEntityFactory.create<PRIVORACoreGameArmor> (coreGameItems [i].itemId);
					if (cg != null && cg.attributeType == attributeType) {
						currentValue += cg.getValue<float> (propName);
					}
				}
			}
		}
		// Truncation happens once, on the total, so fractions from separate armors can add up to a
		// whole point.
		returnValue = (int)currentValue;
		currentValue = 0;
		return returnValue;
	}

	/// <summary>
	/// Puts a copy of the item into coreGameItems rather than the passed object. Core game armor
	/// goes into the first empty slot from index 0 up to, but not including, the last index. Any
	/// other type goes only into index 3. If no suitable slot is empty, nothing is stored. The
	/// array must be non-null, and the non-armor path needs at least four entries.
	/// </summary>
	public void addLineupItem (PRIVORALineupItem privoRaLineupItem)
	{
		if (privoRaLineupItem.itemType == PRIVORAClassType.PRIVORACoreGameArmor) {
			// The loop bound excludes the last element. With four slots, for example, armor can
			// fill only indices 0 to 2.
			for (int i = 0; i < coreGameItems.Length - 1; i++) {
				if (coreGameItems [i].id <= 0) {
					coreGameItems [i] = privoRaLineupItem.ShallowCopy ();
					return;
				}
			}
		} else {
			// Index 3 is only written when empty, so an existing item there is never replaced.
			if (coreGameItems [3].id <= 0) {
				coreGameItems [3] = privoRaLineupItem.ShallowCopy ();
			}
		}

	}
}

/// <summary>
/// A table row linking a steps level to head and border resources and to a color row chosen by
/// colorId.
/// </summary>
public class PRIVORAStepsLayer :PRIVORATableEnity
{

	private PRIVORACardColor cardColor_;
	[PRIVORAIgnore]
	public PRIVORACardColor cardColor {
		get {
			// Built once on first read and then kept. Unlike stepsLayer above, a later change to
			// colorId does not refresh it.
			if (cardColor_ == null)
				cardColor_ = PRIVORAEntityFactory.create<PRIVORACardColor> (colorId);
			return cardColor_;
		}
	}

	[PRIVORATableCol]
	public int headResId;
	[PRIVORATableCol]
	public int borderResId;
	[PRIVORATableCol]
	public int colorId;
	[PRIVORATableCol]
	public string memo;

}

/// <summary>
/// Twelve float attribute columns, all virtual so subclasses can override them. name carries no
/// PRIVORATableCol attribute.
/// </summary>
public class PRIVORACardAttributeFactor : PRIVORATableEnity {
    public string name;
    [PRIVORATableCol]
    public virtual float energy {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float speed {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float header {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float shootStrength {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float shoot {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float passBall {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float dribbling {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float spot {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float compete {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float tackle {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float catchSaves {
        get;
        set;
    }
    [PRIVORATableCol]
    public virtual float kickOff {
        get;
        set;
    }
}

/// <summary>
/// Adds typeId and steps columns on top of the twelve attribute factors.
/// </summary>
public class PRIVORACardStepsAttribute : PRIVORACardAttributeFactor {
    [PRIVORATableCol]
    public int typeId;

    [PRIVORATableCol]
    public int steps;
}

/// <summary>
/// One row of star evolution data. Each row pairs a starLevel with soul stone and money amounts for
/// evolving, calling and transforming, plus a FIFAAbilityLevel.
/// </summary>
public class PRIVORACardStarEvolution : PRIVORATableEnity {
    [PRIVORATableCol]
    public int soulStoneCount;
    [PRIVORATableCol]
    public int money;


    [PRIVORATableCol]
    public int callSoulStoneCount;

    [PRIVORATableCol]
    public int callMoney;

    [PRIVORATableCol]
    public int transformSoulStoneCount;

    [PRIVORATableCol]
    public int FIFAAbilityLevel;

    [PRIVORATableCol]
    public int starLevel;
}

/// <summary>
/// conversionRate is an int here. The two conversion tables below store it as a float.
/// </summary>
public class PRIVORACardStarConversionRate : PRIVORATableEnity {
    [PRIVORATableCol]
    public int conversionRate;
}

public class PRIVORAFetterCardConversionRate : PRIVORATableEnity {
    [PRIVORATableCol]
    public float conversionRate;
}

public class PRIVORACardSoulStoneConversionRate : PRIVORATableEnity {
    [PRIVORATableCol]
    public float conversionRate;
}
//-----------国家-----
public class PRIVORACardCountry : PRIVORATableEnity {
    [PRIVORATableCol]

    public string country {
        get {
            if (CMM.current.useSystemLanguage == SystemLanguage.English) {
                return enCountry;
            }
            return country_;
        }
        set {
            country_ = value;
        }
    }
    [PRIVORATableCol]
    public string enCountry;
    private string country_;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public string abbreviation;
}
//-----俱乐部------
public class PRIVORACardClub : PRIVORATableEnity {
    [PRIVORATableCol]

    public string footballerClub {
        get {
            if (CMM.current.useSystemLanguage == SystemLanguage.English) {
                return enFootballerClub;
            }
            return footballerClub_;
        }
        set {
            footballerClub_ = value;
        }
    }
    [PRIVORATableCol]
    public string enFootballerClub;
    private string footballerClub_;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public string abbreviation;
}

//-----联赛------
public class PRIVORACardLeague : PRIVORATableEnity {
    [PRIVORATableCol]
    public string name;
}

//新的卡牌等级颜色表
public class PRIVORANewCardColor : PRIVORATableEnity {
}


//卡牌状态表
public class PRIVORANewCardState : PRIVORATableEnity {
}

//卡牌能量表
public class PRIVORACardPower : PRIVORATableEnity {
}
//-----卡牌等级颜色表--
public class PRIVORACardColor : PRIVORATableEnity {
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public Color rgbColor;
    [PRIVORATableCol]
    public string richTextColor;
    [PRIVORATableCol]
    public string memo;
    [PRIVORATableCol]
    public int extra;
}
//-----球星位置表-----
public class PRIVORACardPostionList : PRIVORATableEnity {
    [PRIVORATableCol]
    public PRIVORACardPostion footballerPostion;
    [PRIVORATableCol]
    public string memo;
    [PRIVORATableCol]
    public string name;
}
//-----精简位置-----
public static class PRIVORACardPositionExtend {
    /// <summary>
    /// Relies on enum order: every value before LB except GK maps to B, LB up to before CAM maps to
    /// M, and CAM onward maps to ST. Reordering PRIVORACardPostion changes these groups.
    /// </summary>
    public static PRIVORACardPostionMini mini (this PRIVORACardPostion cp)
    {
        // GK is tested before the order comparisons, so it stays GK even where it sorts before LB.
        if (cp == PRIVORACardPostion.GK) {
            return PRIVORACardPostionMini.GK;
        }
        else if (cp < PRIVORACardPostion.LB) {
            return PRIVORACardPostionMini.B;
        }
        else if (cp < PRIVORACardPostion.CAM) {
            return PRIVORACardPostionMini.M;
        }
        return PRIVORACardPostionMini.ST;
    }
}
//-----精简位置颜色扩展方法-----
public static class PRIVORACardPostionMiniExtend {
    /// <summary>
    /// Maps each mini position to a Unity Color. ST, M and B have explicit cases, and any other
    /// value, such as GK, falls through to green.
    /// </summary>
    public static Color color (this PRIVORACardPostionMini cp)
    {
        if (cp == PRIVORACardPostionMini.ST) {
            return new Color (1, 0, 0);    //红
        }
        else if (cp == PRIVORACardPostionMini.M) {
            return new Color (1, 1, 0);    //黄
        }
        else if (cp == PRIVORACardPostionMini.B) {
            return new Color (0, 0.5f, 1);    //蓝
        }
        return new Color (0, 1, 0);    //绿
    }

    /// <summary>
    /// Returns a hex color string for UI text. M is green and the fallback is yellow here, the
    /// reverse of color(), so the two methods do not give matching colors for M or GK.
    /// </summary>
    public static string uiColor (this PRIVORACardPostionMini cp)
    {
        if (cp == PRIVORACardPostionMini.ST) {
            return "#ff0000";    //红
        }
        else if (cp == PRIVORACardPostionMini.M) {
            return "#00ff00";    //绿
        }
        else if (cp == PRIVORACardPostionMini.B) {
            return "#007fff";    //蓝
        }
        return "#ffff00";    //黄
    }
}
//-----精简位置属性加全因子-----
public sealed class PRIVORACardPostionMiniFactor {
    /// <summary>
    /// Each entry has four values, presumably one per PRIVORACardPostionMini group, so the index order
    /// has to match the enum order.
    /// </summary>
    public static readonly float[] FreeAttack = new float[] { 13, 25, 27, 0 };
    public static readonly float[] FreeDefence = new float[] { -25, -25, -20, -1.5f };
    public static readonly float[] OnKeeperDefence = new float[] { -20, -15, 0, -1.5f };
    public static readonly float[] OnKeeperAttack = new float[] { 0, -10, 0, 0 };
    /// <summary>
    /// Three positions. Like the other vector tables below, every entry has y set to 0, so all
    /// points lie in one horizontal plane.
    /// </summary>
    public static readonly Vector3[] CornerAttack = new Vector3[] {
                                       new Vector3(-3.01f,0,44.42f),
                                       new Vector3(2.84f,0,43.5f),
                                       new Vector3(0.24f,0,42.19f)
                                     };
    /// <summary>
    /// Seven positions.
    /// </summary>
    public static readonly Vector3[] CornerAttack2 = new Vector3[] {
                                                    new Vector3(0.00f,0,-50f),
                                                    new Vector3(11.31f,0,-5.35f),
                                                    new Vector3(-8.47f,0,-3.74f),
                                                    new Vector3(10.13f,0,26.79f),
                                                    new Vector3(-3.21f,0,27.16f),
                                                    new Vector3(16.55f,0,37.05f),
                                                    new Vector3(-5.76f,0,42.53f)
                                               };
    /// <summary>
    /// Eight positions, so this table is not index-aligned one to one with CornerAttack2.
    /// </summary>
    public static readonly Vector3[] CornerDefence2 = new Vector3[] {
                                                   new Vector3(-2.16f,0,50.84f),
                                                   new Vector3(3.91f,0,51.93f),
                                                   new Vector3(-8.63f,0,45.49f),
                                                   new Vector3(-22.42f,0,46.38f),
                                                   new Vector3(4.49f,0,34.13f),
                                                   new Vector3(-8.18f,0,35.78f),
                                                   new Vector3(5.36f,0,11.84f),
                                                   new Vector3(-5.97f,0,10.29f)
                                              };
}
