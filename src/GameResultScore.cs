/// <summary>
/// Names the image folder of createSprite<GameResultScore> (the score digits of the result boards).
/// </summary>
public class GameResultScore
{
}
