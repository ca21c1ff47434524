/*
 * Tip rows that store a default copy and an English copy of name, memo and title. Each getter
 * returns the English column when CMM.current.useSystemLanguage is English, and the stored default
 * otherwise. PRIVORARuleMemo adds nothing to this base.
 */
using UnityEngine;
public class PRIVORARuleMemo : PRIVORABaseTipData
{

}
public class PRIVORABaseTipData : PRIVORAAsyncNetEntity
{
    [PRIVORATableCol]
    public string enName;

    private string name_;
    [PRIVORATableCol]
    public string name
    {
        get
        {
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
            {
                return this.enName;
            }
            return this.name_;
        }
        // The setter writes only the default copy. While English is active, reading still returns
        // enName, so reading name right after setting it can give a different value.
        set
        {
            this.name_ = value;
        }
    }
    [PRIVORATableCol]
    public string enMemo;

    private string memo_;
    [PRIVORATableCol]
    public string memo
    {
        get
        {
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
            {
                return this.enMemo;
            }
            return this.memo_;
        }
        set
        {
            this.memo_ = value;
        }
    }
    [PRIVORATableCol]
    public string enTitle;

    private string title_;
    [PRIVORATableCol]
    public string title
    {
        get
        {
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
            {
                return this.enTitle;
            }
            return this.title_;
        }
        set
        {
            this.title_ = value;
        }
    }
}
