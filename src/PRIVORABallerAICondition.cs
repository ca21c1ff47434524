/*
 * Base for baller AI conditions: ready defaults to true and executeOnceLimit to false, for
 * subclasses to narrow.
 */
using UnityEngine;

public abstract class PRIVORABallerAICondition : DFCAICondition<PRIVORABaller,DFCAI<PRIVORABaller>> {
	
	public bool hasExecute;
	
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		return true;
	}
	
	public virtual bool executeOnceLimit()
	{
		return false;
	}
}
