/*
 * Moves a spawned reward icon in a straight line to a target object's world position, then scales
 * the target and destroys itself. The start point is read at the moment loadAnimation is called.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAAwardAnimationItem : PRIVORADisplayItem
{
    private Vector3 endPoint_;
    private GameObject endObj_;

    public void loadAnimation(GameObject endobj)
    {
        endPoint_ = endobj.transform.position;
        endObj_ = endobj;

        StartCoroutine(IEFX());
    }

    private IEnumerator IEFX()
    {
        float totalTime = 1;

        Vector3 startPoint = transform.position;

        Vector3 dis = endPoint_ - startPoint;
        float dist1 = Vector3.Distance(startPoint, endPoint_);
        float dist2 = 0.042857144f * dist1;
        // Duration grows with distance and has a 0.08 s floor: 10 units gives 0.042857144 × 10 ≈
        // 0.43 s, while 1 unit gives about 0.043 s, which is raised to 0.08.
        totalTime = Mathf.Max(0.08f, dist2);

        float curTime = 0;

        while (curTime <= totalTime)
        {
            float step = curTime / totalTime;
            transform.position = startPoint + step * dis;

            yield return new WaitForFixedUpdate();

            curTime += DFCGM.current.deltaTime;
        }

		
		endObj_.transform.stopAllAction();
		endObj_.transform.runAction(new CCSequence(new CCScaleTo(1.2f, 0.3f), new CCScaleTo(1f, 0.3f)));
        Destroy(gameObject);
    }
}
