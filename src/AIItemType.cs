/// <summary>
/// AIItem.baseType: which kind of class an AIItem table row names.
/// </summary>
public enum AIItemType
{
    Unkonow = 0,
    Tactics = 1,
    BallerAICondition = 2,
    SingleAI = 3,
}
