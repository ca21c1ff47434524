/// <summary>
/// Result board of the fetter guide match; it shows the score as the common result board does.
/// </summary>
public class PRIVORAGuideFetterResultPanel : PRIVORACommonResultBoard
{
}
