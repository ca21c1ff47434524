/// <summary>
/// Names the image folder of createSprite<HonorLevel>.
/// </summary>
public class HonorLevel
{
}
