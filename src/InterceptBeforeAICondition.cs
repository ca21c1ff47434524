/// <summary>
/// Four intercept trigger conditions, all deriving from InterceptOtherBeforeAICondition, either
/// directly or through InterceptAfterAICondition, and each overriding ready to return false.
/// </summary>
public class InterceptFrontOtherBeforeAICondition : InterceptOtherBeforeAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// Sibling of the front variant, with the same base and a ready check that is always false.
/// </summary>
public class InterceptLastDefinderBeforeAICondition : InterceptOtherBeforeAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        return false;
    }
}

public class InterceptAfterAICondition : InterceptOtherBeforeAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        return false;
    }
}

/// <summary>
/// Extends InterceptAfterAICondition and overrides its already-false ready check with another false
/// one.
/// </summary>
public class InterceptFailAfterAICondition : InterceptAfterAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        return false;
    }
}
