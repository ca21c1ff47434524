/*
 * Table row for a formation or style whose player positions are loaded on first access from
 * Data/Tables/Formation/ plus the id, then cached. STCount, MFCount and DCount each count the
 * positions whose mini() category is ST, M or B, and each count is computed once. isUnlock scans
 * the player club's formationIds for this row's id.
 */
using System;
using UnityEngine;
using UniLinq;

public class Formation:CCTableEnity
{
    [CCTableCol]
    public string name;

    [CCTableCol]
    public string memo;

    [CCTableCol]
    public int resId;

    [CCTableCol]
    public bool isOpen; //解锁时显示使用

    [CCTableCol]
    public int clubLevel; //解锁的球队的等级

    [CCTableCol]
    public int unlockMoney; //解锁消耗钻石数

    [CCTableCol]
    public formationType type; //1代表阵形，2代表风格

    [CCTableCol]
    public string typeName;//组类型

    [CCTableCol]
    public int formationProperty;

    [CCTableCol]
    public string propertyMemo;

    [CCTableCol]
    public string buffedName;//购买时是称号的时候前要加上作用目标显示出来的字符串

    private FormationPosInfo[] positions_;

    /// <summary>
    /// -99 means not yet counted, so a real count of 0 is cached and not recomputed.
    /// </summary>
    private int STCount_ = -99;
    private int MFCount_ = -99;
    private int DCount_ = -99;

    [CCIgnore]
    public FormationPosInfo[] positions {
        get {
            if (positions_ == null) {
                positions_ = CCEntityFactory.createBySource<FormationPosInfo> ("Data/Tables/Formation/" + id);
            }

            return positions_;
        }
    }

    public int STCount {
        get {
            if (STCount_ == -99)
            {
                STCount_ = positions.Count((a) => a.cardPosition.mini() == CardPostionMini.ST);
            }

            return STCount_;
        }
    }

    public int MFCount {
        get {
            if (MFCount_ == -99)
            {
                MFCount_ = positions.Count((a) => a.cardPosition.mini() == CardPostionMini.M);
            }

            return MFCount_;
        }
    }
   
    public int DCount {
        get {
            if (DCount_ == -99)
            {
                DCount_ = positions.Count((a) => a.cardPosition.mini() == CardPostionMini.B);
            }

            return DCount_;
        }
    }
        
    private bool isUnlock_;

    [CCIgnore]
    public bool isUnlock
    {
        get {
            for (int i = 0, imax = GM.current.playerClub.formationIds.Length; i < imax; ++i)
            {
                if (id == GM.current.playerClub.formationIds [i])
                {
                    // The flag is only ever set to true, so once an id is found this instance
                    // reports unlocked on every later call, even if formationIds changes.
                    isUnlock_ = true;
                }
            }
            return isUnlock_;
        }
    }
}
