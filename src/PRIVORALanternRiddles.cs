/// <summary>
/// Lantern riddle question rows that take all their fields and behavior from PRIVORAAnswer.
/// </summary>
public class PRIVORALanternRiddles : PRIVORAAnswer
{
}
