/// <summary>
/// Tip data row whose lineUp, memo1 and memo2 columns depend on the language. Each getter returns
/// its en* counterpart when the system language is English, and the stored private value otherwise.
/// Setters write only the private value, so English text always comes from the separate enLineUp,
/// enMemo1 and enMemo2 columns. Under English, reading lineUp right after setting it does not
/// return the value just set.
/// </summary>
public class PRIVORAStrategy : PRIVORABaseTipData
{
    [PRIVORATableCol]
    public int resId;

    [PRIVORATableCol]
    public string lineUp
    {
        get
        {
            if (CMM.current.useSystemLanguage == UnityEngine.SystemLanguage.English)
            {
                return enLineUp;
            }
            else
            {
                return lineUp_;
            }
        }
        set
        {
            lineUp_ = value;
        }
    }

    private string lineUp_;

    [PRIVORATableCol] public string enLineUp;

    [PRIVORATableCol] public string memo1
    {
        get
        {
            if (CMM.current.useSystemLanguage == UnityEngine.SystemLanguage.English)
            {
                return enMemo1;
            }
            else
            {
                return memo1_;
            }
        }
        set
        {
            memo1_ = value;
        }
    }

    private string memo1_;

    [PRIVORATableCol] public string enMemo1;

    [PRIVORATableCol] public string memo2
    {
        get
        {
            if (CMM.current.useSystemLanguage == UnityEngine.SystemLanguage.English)
            {
                return enMemo2;
            }
            else
            {
                return memo2_;
            }
        }
        set
        {
            memo2_ = value;
        }
    }

    private string memo2_;

    [PRIVORATableCol] public string enMemo2;
}
