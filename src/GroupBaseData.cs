/// <summary>
/// Abstract base for group data: name, badge, resource ids, and jersey strings with
/// UnityEngine.Color number colors. Jersey, number color and brightness are kept separately for
/// outfield and goalkeeper kits.
/// </summary>
public abstract class GroupBaseData : CCAsyncNetEntity
{
    [CCTableCol]
    public string name;
    [CCTableCol]
    public int badgeId;
    [CCTableCol]
    public int isMain;
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public int goalKeeperResId;
    [CCTableCol]
    public string jersey;
    [CCTableCol]
    public UnityEngine.Color numberColor;
    [CCTableCol]
    public string goalKeeperJersey;
    [CCTableCol]
    public UnityEngine.Color goalKeeperNumberColor;
    [CCTableCol]
    public string memo;
    [CCTableCol]
    public int colorType;
    [CCTableCol]
    public int backupId;
    [CCTableCol]
    public float brightNess;
    [CCTableCol]
    public float brightNessGK;

}
