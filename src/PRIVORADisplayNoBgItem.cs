/// <summary>
/// Defines the <see cref="PRIVORADisplayNoBgItem" />
/// </summary>
public class PRIVORADisplayNoBgItem : PRIVORADisplayItem
{
}
