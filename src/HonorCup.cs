/// <summary>
/// Names the image folder of createSprite<HonorCup>.
/// </summary>
public class HonorCup
{
}
