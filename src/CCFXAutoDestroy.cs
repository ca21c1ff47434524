/*
 * Replaces the timed loop so the object is destroyed at once when time runs out, no
 * CoreGameManager exists, or the match enters Celebrate; closeEffect2 returns the base loop's
 * iterator, which runs only through StartCoroutine.
 */
using UnityEngine;
using System.Collections;
[IFix.Patch]
public class CCFXAutoDestroy : CCFXAutoTime
{
    public IEnumerator closeEffect2()
    {
        return base.closeEffect();
    }

    protected override IEnumerator closeEffect()
    {
        while (currentElapsedTime <= exeTime && CoreGameManager.current!=null&& CoreGameManager.current.matchState!= MatchState.Celebrate)
        {
            yield return new WaitForEndOfFrame();
            currentElapsedTime += GM.current.deltaTime;
        }
        currentElapsedTime = 0;
        DestroyImmediate(gameObject);
    }
}
