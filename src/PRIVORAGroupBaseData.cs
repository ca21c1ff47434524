/// <summary>
/// Abstract base holding the table columns shared by group rows: name, badgeId, isMain, memo,
/// colorType and backupId, plus two look sets. The plain set is resId, jersey, numberColor and
/// brightNess; the goalkeeper set is the goalKeeper-named fields and brightNessGK.
/// </summary>
public abstract class PRIVORAGroupBaseData : PRIVORAAsyncNetEntity
{
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public int badgeId;
    [PRIVORATableCol]
    public int isMain;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public int goalKeeperResId;
    [PRIVORATableCol]
    public string jersey;
    [PRIVORATableCol]
    public UnityEngine.Color numberColor;
    [PRIVORATableCol]
    public string goalKeeperJersey;
    [PRIVORATableCol]
    public UnityEngine.Color goalKeeperNumberColor;
    [PRIVORATableCol]
    public string memo;
    [PRIVORATableCol]
    public int colorType;
    [PRIVORATableCol]
    public int backupId;
    [PRIVORATableCol]
    public float brightNess;
    [PRIVORATableCol]
    public float brightNessGK;
}
