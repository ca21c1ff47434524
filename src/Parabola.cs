/*
 * Moves this object to a target along an arc by re-aiming it every frame: it faces the target,
 * then pitches up by an angle that shrinks as the remaining distance shrinks relative to the
 * starting distance. shoot stores the target, speed, miss code and launch angle, activates the
 * object and starts the toShoot coroutine. On arrival, a hit hides the object and moves it back to
 * selfPosition. A miss picks a point from misspos and restarts the coroutine toward it with the
 * miss code cleared and isStart off, so the second leg ends hidden and silent.
 */
using UnityEngine;
using System;
using System.Collections;

public class Parabola : MonoBehaviour
{
    public Vector3 targetPosition;//目标点位置
    [Range(20, 70)]
    public float beginShootAngle;//初始抛出角度
    private float distanceToTarget;//初始化到目标点的距离
    public float moveSpeed = 100;//飞行速度
    private bool isRunning = true;
    public GameObject selfPosition;
    private int isMissNumber_;
    private bool isStart = true;
    public GameObject[] misspos;
    /// <summary>
    /// 抛射体抛射
    /// </summary>
    /// <param name="pos">目标位置</param>
    /// <param name="speed">速度</param>
    /// <param name="angle">抛出角度</param>
	public void shoot(GameObject pos, float speed = 100, int isMissNumber = 0, float angle = 35f)
    {
        targetPosition = pos.transform.position;
        moveSpeed = speed;
        beginShootAngle = angle;
        isMissNumber_ = isMissNumber;//0击中 1.2.3超高距离 4.5.6超远距离
        this.gameObject.SetActive(true);
        // Measured once from the launch point; toShoot divides the live distance by it to scale
        // the pitch.
        distanceToTarget = Vector3.Distance(transform.position, targetPosition);
        isRunning = true; //飞行开关
        isStart = true;
        StartCoroutine(toShoot());
    }
    private IEnumerator toShoot()
    {
        while (isRunning)
        {
            this.transform.LookAt(targetPosition, Vector3.up);
            // The ratio of remaining to starting distance, capped at 1, scales the launch angle:
            // with beginShootAngle 35 and 5 of 10 units left, the pitch is 17.5 degrees, falling
            // to 0 at the target.
            var angle = Mathf.Min(1, Vector3.Distance(this.transform.position, targetPosition) / distanceToTarget) * beginShootAngle;
            // A negative X rotation tilts forward upward, so the path rises early and flattens as
            // it nears the target.
            this.transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -beginShootAngle, beginShootAngle), 0, 0);
            var distance = Vector3.Distance(this.transform.position, targetPosition);
            // The step is capped at the remaining distance so a large frame time cannot overshoot
            // the target.
            this.transform.Translate(Vector3.forward * Mathf.Min(moveSpeed * Time.deltaTime, distance));
            if (distance <= 0.1f)
            {
                isRunning = false;
                if (isMissNumber_>0)
                {
                    CMM.current.playSoundEffectBackup5("Audio/SnowBall/miss");
                    // A miss keeps flying: a new target is chosen, a new coroutine is started
                    // for it and this one ends.
                    isRunning = true;
                    // Codes 3 and 6 use fixed misspos entries 2 and 5, so misspos must hold at
                    // least that many; other codes pick an entry at random.
                    if (isMissNumber_ == 3 || isMissNumber_ == 6)
                    {
                        targetPosition = misspos[isMissNumber_-1].transform.position;
                    }
                    else
                    {
                        targetPosition = misspos[UnityEngine.Random.Range(0, misspos.Length)].transform.position;
                    }
                    distanceToTarget = Vector3.Distance(this.transform.position, targetPosition);
                    isStart = false;
                    isMissNumber_ = 0;
                    StartCoroutine(toShoot());
                    yield break;
                }
                else
                {
                    if (isStart)
                    {
                        CMM.current.playSoundEffectBackup5("Audio/SnowBall/jizhong");
                    }
                    this.gameObject.SetActive(false);
                    this.transform.position = selfPosition.transform.position;
                }
            }
            yield return null;
        }
    }
}
