/// <summary>
/// 系统配置
/// </summary>
public class SystemSetting : CCTableEnity
{
    /// <summary>
    /// Five integer columns tagged CCTableCol; the class adds no logic of its own.
    /// </summary>
    [CCTableCol]
    public int value1;
    [CCTableCol]
    public int value2;
    [CCTableCol]
    public int value3;
    [CCTableCol]
    public int value4;
    [CCTableCol]
    public int value5;
}
