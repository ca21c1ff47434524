/// <summary>
/// Names the image folder of createSprite<PRIVORAHonorCup>.
/// </summary>
public class PRIVORAHonorCup
{
}
