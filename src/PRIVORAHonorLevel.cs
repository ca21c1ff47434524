/// <summary>
/// Names the image folder of createSprite<PRIVORAHonorLevel>.
/// </summary>
public class PRIVORAHonorLevel
{
}
