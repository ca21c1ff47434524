/*
 * Serializable baller record holding a local table id, jersey number, shoes and main skill id. The
 * localeData and mainSkill properties turn those ids into entities through CCEntityFactory on
 * first read and cache them. A later change to localId or mainSkillId does not replace an entity
 * that is already cached.
 */
using System;
using UnityEngine;

[Serializable]
public class BallerData : CCAsyncNetEntity{
    [ToEditor(0)]
    [HideInInspector]
    [CCTableCol] public int localId;

    private BallerLocalData localeData_;

    [CCTableCol] 
    public int jerseyNumber;
    [CCTableCol] 
    public int shoes;

    [ToEditor(1)]
    [HideInInspector]
    [CCTableCol] public int mainSkillId;

    private SkillData mainSkill_;

    #region 获取本地和服务器数据 
    
    [CCIgnore]
    public BallerLocalData localeData{
        get {
            if(localeData_==null){
                localeData_ = CCEntityFactory.create<BallerLocalData>(localId);
            }
            return localeData_;
        }
    }
    [CCIgnore]
    public SkillData mainSkill{
        get {
            if(mainSkill_==null){
                mainSkill_ = CCEntityFactory.create<SkillData>(mainSkillId);
            }
            return mainSkill_;
        }
    }
    #endregion
}
