/// <summary>
/// Tip data whose writer column returns enWriter when the system language is English, and the
/// stored writer_ value otherwise.
/// </summary>
public class PRIVORANotice : PRIVORABaseTipData
{
    [PRIVORAAsyncResponse][PRIVORATableCol] public string writer
    {
        get
        {
            if (CMM.current.useSystemLanguage == UnityEngine.SystemLanguage.English)
            {
                return enWriter;
            }
            else
            {
                return writer_;
            }
        }
        // Setting writer stores only the non-English value. The English value comes from the
        // separate enWriter column.
        set
        {
            writer_ = value;
        }
    }

    private string writer_;

    [PRIVORAAsyncResponse][PRIVORATableCol]public string enWriter;
}
