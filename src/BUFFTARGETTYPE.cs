/// <summary>
/// buff目标类型: whom a buff goes to, by the target code of the buff tables (BUFFWrapper.target).
/// </summary>
public enum BUFFTARGETTYPE
{
}
