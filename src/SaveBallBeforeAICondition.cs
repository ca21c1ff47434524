/// <summary>
/// Save-ball before and after trigger conditions, both with ready checks that return false.
/// </summary>
public class SaveBallBeforeAICondition : TriggerAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// Extends the before condition, and its own override is also always false.
/// </summary>
public class SaveBallAfterAICondition : SaveBallBeforeAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        return false;
    }
}
