/// <summary>
/// buff逻辑编号: the digit put in front of a buff id to make the id of the buff's logic
/// (e.g. BUFF and buff 107 give 1107).
/// </summary>
public enum TBUFFLOGICID
{
    BUFF = 1,
}
