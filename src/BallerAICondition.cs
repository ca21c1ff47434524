/// <summary>
/// ready always returns true and executeOnceLimit returns false unless overridden; hasExecute is a
/// public flag.
/// </summary>
public abstract class BallerAICondition : AICondition<Baller, AI<Baller>>
{
	public bool hasExecute;
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return true;
	}

	public virtual bool executeOnceLimit()
	{
		return false;
	}
}
