/// <summary>
/// Response shapes: one holds an int message, the other a result code with a ladder score.
/// </summary>
public class PRIVORAPreventionOfAddiction : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int msg;
}
public class PRIVORAResetQualifySeasonScore : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int code;
    [PRIVORAAsyncResponse]
    public int qualifySocre;
}
