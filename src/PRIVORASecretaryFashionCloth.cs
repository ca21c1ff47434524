using System;


/// <summary>
/// One owned fashion outfit; -99 and default_time mark fields the response left empty.
/// </summary>
public class PRIVORASecretaryFashionCloth : PRIVORAAsyncNetEntity
{
    public PRIVORASecretaryFashionCloth()
    {
    }

    /// <summary>
    /// 服装Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int id = -99;

    /// <summary>
    /// 永久
    /// </summary>
    [PRIVORAAsyncResponse]
    public int forever = -99;

    /// <summary>
    /// 结束时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime endTime = PRIVORAObj.default_time;
}
