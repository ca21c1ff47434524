/// <summary>
/// The server part of a free armor: level, experience, quality stage and random attributes.
/// </summary>
public class FreeArmorExtra : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int level;     //等级
    [CCAsyncResponse]
    public int exp;       //经验
    [CCAsyncResponse]
    public int quality;   //阶段
    [CCAsyncResponse]
    public RandomAttrs randomAttrs;
}
