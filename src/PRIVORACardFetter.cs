/*
 * Describes one fetter row with up to three tiers, plus a comma-separated card id list. Each tier
 * holds a card-count threshold, a memo, an attribute target, a lazily loaded attribute row and a
 * skill id. The lookup methods take a card count and pick the highest tier whose threshold it
 * reaches, treating a zero threshold as an unset tier. cardfetterMemo renders every tier as text
 * and colors the reached ones. Lazy values are cached in private fields and are not rebuilt if
 * their id columns change later.
 */
using UnityEngine;

public class PRIVORACardFetter : PRIVORATableEnity {
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public int type;

    [PRIVORATableCol]
    public int fetter1Number;
    [PRIVORATableCol]
    public string fetter1Memo;
    [PRIVORATableCol]
    public int fetter1AttributeTarget;
    [PRIVORATableCol]
    public int fetter1AttributeId;
    /// <summary>
    /// Loads the attribute row by id on first read and caches it; an id of 0 gives null.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORACardFetterAttribute fetter1Attribute {
        get {
            if (this.fetter1Attribute_ == null && this.fetter1AttributeId != 0) {
                this.fetter1Attribute_ = PRIVORAEntityFactory.create <PRIVORACardFetterAttribute> (this.fetter1AttributeId);
            }
            return this.fetter1Attribute_;
        }
    }
    [PRIVORATableCol]
    public int fetter1SkillId;

    [PRIVORATableCol]
    public int fetter2Number;
    [PRIVORATableCol]
    public string fetter2Memo;
    [PRIVORATableCol]
    public int fetter2AttributeTarget;
    [PRIVORATableCol]
    public int fetter2AttributeId;
    /// <summary>
    /// Same lazy load, keyed by fetter2AttributeId.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORACardFetterAttribute fetter2Attribute {
        get {
            if (this.fetter2Attribute_ == null && this.fetter2AttributeId != 0) {
                this.fetter2Attribute_ = PRIVORAEntityFactory.create <PRIVORACardFetterAttribute> (this.fetter2AttributeId);
            }
            return this.fetter2Attribute_;
        }
    }
    [PRIVORATableCol]
    public int fetter2SkillId;

    [PRIVORATableCol]
    public int fetter3Number;
    [PRIVORATableCol]
    public string fetter3Memo;
    [PRIVORATableCol]
    public int fetter3AttributeTarget;
    [PRIVORATableCol]
    public int fetter3AttributeId;
    [PRIVORAIgnore]
    public PRIVORACardFetterAttribute fetter3Attribute {
        get {
            if (this.fetter3Attribute_ == null && this.fetter3AttributeId != 0) {
                this.fetter3Attribute_ = PRIVORAEntityFactory.create <PRIVORACardFetterAttribute> (this.fetter3AttributeId);
            }
            return this.fetter3Attribute_;
        }
    }

    [PRIVORATableCol]
    public int fetter3SkillId;

    [PRIVORATableCol]
    public string cardIds;
    /// <summary>
    /// Parses cardIds once and caches the array, dropping the empty piece a trailing comma leaves:
    /// "101,102," gives {101, 102}. An empty cardIds gives null, and a non-numeric piece makes
    /// int.Parse throw.
    /// </summary>
    [PRIVORAIgnore]
    public int[] cardIdGroup {
        get {
            if (this.cardIdGroup_ == null && this.cardIds != "") {
                string[] cids = this.cardIds.Split(',');
                int l = cids.Length;
                if (cids[l - 1] == "") {
                    l = cids.Length - 1;
                }
                this.cardIdGroup_ = new int[l];
                for (int i = 0; i < l; i++) {
                    this.cardIdGroup_[i] = int.Parse(cids[i]);
                }
            }
            return this.cardIdGroup_;
        }
    }

    /// <summary>
    /// Checks tiers upward and lets each reached tier overwrite the result, so with rising
    /// thresholds the highest reached tier wins. With thresholds 2, 4, 6 and fetterNumber 5 it
    /// returns fetter2SkillId; below 2 the result is 0.
    /// </summary>
    public int getCardFetterSkillId(int fetterNumber) {
        int result = 0;
        if (fetterNumber >= this.fetter1Number && this.fetter1Number != 0) {
            result = this.fetter1SkillId;
        }
        if (fetterNumber >= this.fetter2Number && this.fetter2Number != 0) {
            result = this.fetter2SkillId;
        }
        if (fetterNumber >= this.fetter3Number && this.fetter3Number != 0) {
            result = this.fetter3SkillId;
        }
        return result;
    }

    /// <summary>
    /// Caches for the lazy getters above; null means not yet built.
    /// </summary>
    private PRIVORACardFetterAttribute fetter1Attribute_;
    private PRIVORACardFetterAttribute fetter2Attribute_;
    private PRIVORACardFetterAttribute fetter3Attribute_;
    private int[] cardIdGroup_;

    /// <summary>
    /// Same tier selection as getCardFetterSkillId; null when no tier is reached or that tier has
    /// no attribute id.
    /// </summary>
    public PRIVORACardFetterAttribute getCardFetterAttribute(int fetterNumber) {
        PRIVORACardFetterAttribute result = null;
        if (fetterNumber >= this.fetter1Number && this.fetter1Number != 0) {
            result = this.fetter1Attribute;
        }
        if (fetterNumber >= this.fetter2Number && this.fetter2Number != 0) {
            result = this.fetter2Attribute;
        }
        if (fetterNumber >= this.fetter3Number && this.fetter3Number != 0) {
            result = this.fetter3Attribute;
        }
        return result;
    }

    /// <summary>
    /// Same tier selection, returning the attribute target or 0.
    /// </summary>
    public int getCardFetterAttributeTarget(int fetterNumber) {
        int result = 0;
        if (fetterNumber >= this.fetter1Number && this.fetter1Number != 0) {
            result = this.fetter1AttributeTarget;
        }
        if (fetterNumber >= this.fetter2Number && this.fetter2Number != 0) {
            result = this.fetter2AttributeTarget;
        }
        if (fetterNumber >= this.fetter3Number && this.fetter3Number != 0) {
            result = this.fetter3AttributeTarget;
        }
        return result;
    }

    /// <summary>
    /// Returns the 1-based index of the highest reached tier, testing tier 3 first: thresholds 2,
    /// 4, 0 and cardNumber 4 skip unset tier 3 and give 2.
    /// </summary>
    public int getCardfetterNumber(int cardNumber) {
        int result = 0;
        if (cardNumber >= this.fetter3Number && this.fetter3Number > 0) {
            result = 3;
        } else if (cardNumber >= this.fetter2Number && this.fetter2Number > 0) {
            result = 2;
        } else if (cardNumber >= this.fetter1Number && this.fetter1Number > 0) {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Counts tiers as the highest one with a positive threshold: thresholds 3, 5, 0 give 2.
    /// </summary>
    public int getCardfetterTotalNumber() {
        int result = 0;
        if (this.fetter3Number > 0) {
            result = 3;
        } else if (this.fetter2Number > 0) {
            result = 2;
        } else if (this.fetter1Number > 0) {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Returns the highest positive threshold, else fetter1Number as stored.
    /// </summary>
    public int getCardfetterMaxNumber() {
        if (this.fetter3Number > 0) {
            return this.fetter3Number;
        }
        if (this.fetter2Number > 0) {
            return this.fetter2Number;
        }
        return this.fetter1Number;
    }

    /// <summary>
    /// Maps a 0-based index to a tier threshold; any other index gives 0.
    /// </summary>
    public int getCardfetterNumberByIndex(int index) {
        if (index == 0) { return this.fetter1Number; }
        if (index == 1) { return this.fetter2Number; }
        if (index == 2) { return this.fetter3Number; }
        return 0;
    }

    /// <summary>
    /// Writes one "（threshold）memo" line per configured tier and puts the reached tiers' lines
    /// inside an orange color tag. With thresholds 2, 4, 6 and cardNumber 4, the first two lines
    /// are orange and the third is plain. The default 0 leaves all lines plain when every threshold
    /// is positive.
    /// </summary>
    public string cardfetterMemo(int cardNumber = 0) {
        string result = string.Empty;
        if (this.fetter3Number > 0) {
            if (cardNumber >= this.fetter3Number) {
                result = "<color=orange>（{0}）{1}\n（{2}）{3}\n（{4}）{5}</color>";
            } else if (cardNumber >= this.fetter2Number) {
                result = "<color=orange>（{0}）{1}\n（{2}）{3}\n</color>（{4}）{5}";
            } else if (cardNumber >= this.fetter1Number) {
                result = "<color=orange>（{0}）{1}\n</color>（{2}）{3}\n（{4}）{5}";
            } else {
                result = "（{0}）{1}\n（{2}）{3}\n（{4}）{5}";
            }
            return string.Format(result, this.fetter1Number, this.fetter1Memo, this.fetter2Number, this.fetter2Memo, this.fetter3Number, this.fetter3Memo);
        }
        if (this.fetter2Number > 0) {
            if (cardNumber >= this.fetter2Number) {
                result = "<color=orange>（{0}）{1}\n（{2}）{3}\n</color>";
            } else if (cardNumber >= this.fetter1Number) {
                result = "<color=orange>（{0}）{1}\n</color>（{2}）{3}\n";
            } else {
                result = "（{0}）{1}\n（{2}）{3}\n";
            }
            return string.Format(result, this.fetter1Number, this.fetter1Memo, this.fetter2Number, this.fetter2Memo);
        }
        if (cardNumber >= this.fetter1Number) {
            result = "<color=orange>（{0}）{1}\n</color>";
        } else {
            result = "（{0}）{1}\n";
        }
        return string.Format(result, this.fetter1Number, this.fetter1Memo);

    }
}
