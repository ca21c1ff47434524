/// <summary>
/// Abstract base for trigger-style conditions; adds no members to BallerAICondition.
/// </summary>
public abstract class TriggerAICondition : BallerAICondition
{
}
