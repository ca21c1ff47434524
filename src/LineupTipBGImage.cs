/// <summary>
/// Names the image folder of createSprite<LineupTipBGImage>.
/// </summary>
public class LineupTipBGImage
{
}
