/*
 * Abstract click behaviour whose initClick starts the inherited SyncClick coroutine.
 */
using UnityEngine;

public abstract class RankButtonClickBehaviour : CCButtonClickBehaviour
{
	public virtual void initClick()
	{
		StartCoroutine(SyncClick());
	}
}
