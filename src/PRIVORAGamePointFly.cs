/*
 * Pops a point marker up from zero scale where it stands, waits, flies it to endPos and then
 * destroys it. A higher index makes the pop longer, 0.15 + index × 0.02 seconds, so index 5 takes
 * 0.25 seconds.
 */
using UnityEngine;

public class PRIVORAGamePointFly : MonoBehaviour
{
    public void LoadData(Vector3 endPos, int index)
    {
        transform.localScale = Vector3.zero;
        int xRandom = Random.Range(-100, 100);
        int yRandom = Random.Range(-100, 100);

        float randomTime = 0.15f + index * 0.02f;
        CCScaleTo bigScale = new CCScaleTo(1, randomTime);
        CCMoveTo moveAround = new CCMoveTo(transform.localPosition, randomTime);
        CCSpawn snp = new CCSpawn(bigScale, moveAround);
        CCDelayTime delay = new CCDelayTime(0.25f);
        CCMoveTo moveToEnd = new CCMoveTo(endPos, 0.25f);
        CCCallFunc end = new CCCallFunc(() => {
            GameObject.DestroyImmediate(this.gameObject);
        });
        CCSequence sequence = new CCSequence(snp, delay, moveToEnd, end);
        transform.runAction(sequence);
    }
}
