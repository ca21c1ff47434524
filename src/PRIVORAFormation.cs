/*
 * Describes one formation loaded as a table row: its unlock requirements, a type, localized names
 * and text, and its player positions. The three text properties return their English column when
 * CMM.current.useSystemLanguage is English, and the stored default otherwise. Position lists are
 * loaded from per-formation sources on first read. The striker, midfield and defence counts are
 * computed once from positions and cached. isUnlock checks the id against the current club's
 * formationIds.
 */
using System;
using System.Linq;
using UnityEngine;

public class PRIVORAFormation : PRIVORABaseTipData
{
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public bool isOpen;
    [PRIVORATableCol]
    public int clubLevel;
    [PRIVORATableCol]
    public int unlockMoney;
    [PRIVORATableCol]
    public int formationProperty;

    [PRIVORATableCol]
    public DFCformationType type;

    string typeName_;
    [PRIVORATableCol]
    public string typeName
    {
        get
        {
            // Only the getter switches language; the setter always writes the default field, so
            // English text has to come from enTypeName.
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
                return this.enTypeName;
            return typeName_;
        }
        set { typeName_ = value; }
    }

    [PRIVORATableCol]
    public string enTypeName;

    string propertyMemo_;
    [PRIVORATableCol]
    public string propertyMemo
    {
        get
        {
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
                return this.enPropertyMemo;
            return propertyMemo_;
        }
        set { propertyMemo_ = value; }
    }

    [PRIVORATableCol]
    public string enPropertyMemo;

    string buffedName_;
    [PRIVORATableCol]
    public string buffedName
    {
        get
        {
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
                return this.enBuffedName;
            return buffedName_;
        }
        set { buffedName_ = value; }
    }

    [PRIVORATableCol]
    public string enBuffedName;

    PRIVORAFormationPosInfo[] positions_;
    PRIVORAFormationPosInfo[] lineupPositions_;
    int STCount_ = -99;
    int MFCount_ = -99;
    int DCount_ = -99;
    bool isUnlock_ = false;
    [PRIVORAIgnore]
    public PRIVORAFormationPosInfo[] positions
    {
        get
        {
            // Position rows come from a per-formation source named by id, e.g. id 5 reads
            // PRIVORAFormation/5.
            if (this.positions_ == null)
                this.positions_ = PRIVORAEntityFactory.createBySource<PRIVORAFormationPosInfo>(string.Format("PRIVORAData/PRIVORATables/PRIVORAFormation/{0}", this.id));
            return this.positions_; 
        }
        set { this.positions_ = value; }
    }
    [PRIVORAIgnore]
    public PRIVORAFormationPosInfo[] lineupPositions
    {
        get
        {
            // Lineup positions come from a separate PRIVORALineupFormation source under the same
            // id and are loaded once.
            if (this.lineupPositions_ == null)
                this.lineupPositions_ = PRIVORAEntityFactory.createBySource<PRIVORAFormationPosInfo>(string.Format("PRIVORAData/PRIVORATables/PRIVORALineupFormation/{0}", this.id));
            return this.lineupPositions_;
        }
    }
    public int STCount
    {
        get
        {
            // -99 marks a count not yet computed. The first read counts positions whose mini
            // position is ST, so rows ST, ST, M give 2, and later reads return that stored number.
            if (STCount_ == -99)
                STCount_ = this.positions.Count(a => PRIVORACardPositionExtend.mini(a.cardPosition) == PRIVORACardPostionMini.ST);
            return STCount_;
        }
    }
    public int MFCount
    {
        get
        {
            // Same cache scheme, counting positions whose mini position is M.
            if (MFCount_ == -99)
                MFCount_ = this.positions.Count(a => PRIVORACardPositionExtend.mini(a.cardPosition) == PRIVORACardPostionMini.M);
            return MFCount_;
        }
    }
    public int DCount
    {
        get
        {
            // Counts positions mapped to mini position B for the defence total.
            if (DCount_ == -99)
                DCount_ = this.positions.Count(a => PRIVORACardPositionExtend.mini(a.cardPosition) == PRIVORACardPostionMini.B);
            return DCount_;
        }
    }
    [PRIVORAIgnore]
    public bool isUnlock
    {
        get
        {
            // Scans the club's formation ids on every read. isUnlock_ is only ever set to true
            // here, so once a match is found the property stays true for this object.
            for (int i = 0, j = DFCGM.current.PRIVORAPlayerClub.formationIds.Length; i < j; i++)
            {
                if (this.id == DFCGM.current.PRIVORAPlayerClub.formationIds[i])
                    isUnlock_ = true;
            }
            return isUnlock_;
        }
    }
}
