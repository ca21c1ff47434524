/*
 * Moves a baller so it trails the ball at a distance, and also manages match background music.
 * Each execute pass picks a one-unit step toward or away from the ball, plus a speed multiplier
 * from squared-distance bands. That target is then overridden near the goal-end zone, when the
 * ball is within 3 units, and when a goalkeeper last held the ball; later overrides win. During a
 * timeout it stops the audio and walks the baller toward (44,0,0), deactivating it once past x 36.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using System.Text;

public class PRIVORAFollowBallAI : PRIVORASingleMatchNoramlAI
{
    /// <summary>
    /// Squared distances of 15, 11, 10, 7 and 6 units. Comparisons are strict, so a distance
    /// exactly on a band edge (say squared 121) falls through to the final back-off branch.
    /// </summary>
    const float sqr_fast_run_range = 225f;
    const float sqr_run_range = 121f;
    const float sqr_walk_range = 100f;
    const float sqr_stand_range = 49f;
    const float sqr_back_range = 36f;

    /// <summary>
    /// Lets the timeout whistle play only once per instance.
    /// </summary>
    bool flagOfTimeOut = true;

    StringBuilder sb = new StringBuilder();

    public PRIVORAFollowBallAI()
    {
        priority = DFCAIPriority.Low;
        level += 1;
        param = PRIVORAAnimatorParam.RefereeFoul;
    }

    protected override System.Collections.IEnumerator execute(PRIVORABaller currentBaller)
    {
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout && flagOfTimeOut)
        {
            CMM.current.backgroudMusic.Stop();
            CMM.current.playSoundEffect("Audio/_14RefereeTimeOut");
            flagOfTimeOut = false;
        }
        if (CMM.current.oldBackgroundMusicName.Contains("enterCoreGame") || !CMM.current.backgroudMusic.isPlaying)
        {
            CMM.current.backgroudMusic.loop = false;
            // Integer Random.Range excludes the upper bound, so the track suffix is 1 to 4. For
            // example, a new club rolling 3 plays Audio/_31GameBackgroud13.
            int temp = UnityEngine.Random.Range(1, 5);
            // sb is reused across calls, so it is emptied first.
            sb.Remove(0, sb.Length);
            string bgmStr = "_31GameBackgroud";
            if (DFCGM.current.PRIVORAPlayerClub.isNewClub())
            {
                bgmStr += "1";
            }
            else if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
            {
                bgmStr += "3";
            }
            else
            {
                bgmStr += "2";
            }
            sb.Append("Audio/").Append(bgmStr).Append(temp.ToString());
            CMM.current.playBackgroudMusic(sb.ToString());
        }

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout)
        {
            CMM.current.backgroudMusic.Stop();
            CMM.current.soundEffectBackup5.Stop();
            CMM.current.soundEffectBackup2.Stop();
        }

        var football = PRIVORACoreGameManager.current.football;
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        var diff = football.transform.position - currentBaller.transform.position;
        var sqr_mag = diff.sqrMagnitude;
        var ratio = 1f;
        // Example: the ball 12 units away gives squared 144, so ratio is 1.5, and the final speed
        // after the times-3 in ForwardTo is 4.5. Between 7 and 10 units the baller stands (ratio
        // 0), and closer than 7 it backs away at 0.5.
        if (sqr_mag > sqr_walk_range && sqr_mag < sqr_run_range)
        {
            ratio = 0.5f;
        }
        else if (sqr_mag > sqr_run_range && sqr_mag < sqr_fast_run_range)
        {
            ratio = 1.5f;
        }
        else if (sqr_mag > sqr_fast_run_range)
        {
            ratio = 2.5f;
        }
        else if (sqr_mag < sqr_walk_range && sqr_mag > sqr_stand_range)
        {
            ratio = 0f;
        }
        else if (sqr_mag < sqr_stand_range && sqr_mag > sqr_back_range)
        {
            diff *= -1;
            ratio = 0.5f;
        }
        else
        {
            diff *= -1;
            ratio = 0.5f;
        }
        diff = diff.normalized;
        diff.y = 0;
        var target_z = currentBaller.transform.position + diff;
        var pp = DFCGM.current.field.GoalAreaWidth;
        // final_edge is the z limit toward either goal: half the field length, minus the goal-area
        // width, minus 3.
        var final_edge = DFCGM.current.field.Length * 0.5f - pp - 3f;

        // Applies when the step would cross that limit while the baller is still near or inside
        // it. The baller is then pinned to the limit line and slowed to 0.4. In x it is placed 10
        // units to the side of the ball, unless the x gap is already 5 to 15.
        if (Mathf.Abs(target_z.z) > final_edge && Mathf.Abs(currentBaller.transform.position.z) < final_edge + 1f)
        {
            if ((target_z - currentBaller.transform.position).sqrMagnitude < 1f)
            {
                target_z = currentBaller.transform.position;
            }
            if (Mathf.Abs(football.transform.position.x - currentBaller.transform.position.x) < 5f ||
                Mathf.Abs(football.transform.position.x - currentBaller.transform.position.x) > 15f)
            {
                if (football.transform.position.x - currentBaller.transform.position.x > 0)
                {
                    target_z.x = football.transform.position.x - 10f;
                }
                else
                {
                    target_z.x = football.transform.position.x + 10f;
                }
            }

            target_z.z = target_z.z > 0 ? final_edge : -final_edge;
            ratio = 0.4f;
        }
        if (Vector3.Distance(currentBaller.transform.position, football.transform.position) < 3.0)
        {
            float _z1 = 0;
            float _z2 = 0;
            if (currentBaller.transform.position.x > 0)
            {
                _z1 = 1;
            }
            else
            {
                _z1 = -1;
            }
            if (football.GetComponent<Rigidbody>().velocity.z == 0)
            {
                // With no z velocity, the target's z drops to roughly the step's own z, drawing
                // the baller toward the z = 0 line.
                target_z += new Vector3(0, 0, -currentBaller.transform.position.z);
            }
            else
            {
                // (_z1, 0, _z2) is perpendicular to the ball's horizontal velocity, since z1*vx +
                // z2*vz = 0. Example: velocity (2,0,4) and z1 = 1 give z2 = -0.5, a sidestep off
                // the ball's path and away from x = 0.
                _z2 = -football.GetComponent<Rigidbody>().velocity.x * _z1 / football.GetComponent<Rigidbody>().velocity.z;
                target_z += new Vector3(_z1, 0, _z2);
            }

            ratio = 3.0f;
        }
        // A goalkeeper as last holder overrides everything above. The baller goes to a fixed spot
        // at x -15 on that keeper's half, z +20 or -20.
        if (PRIVORACoreGameManager.current.lastHoldingBaller && PRIVORACoreGameManager.current.lastHoldingBaller.positionType == PRIVORACardPostionMini.GK)
        {
            Vector3 pos = new Vector3(-15, 0, -20);
            if (PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z > 0)
            {
                pos = new Vector3(-15, 0, 20);
            }
            target_z = pos;
            ratio = 2;
        }

        onBeforeRealExecute(currentBaller, null);
        currentBaller.ForwardTo(target_z, ratio * 3f, football.transform.position);
        yield return new WaitForFixedUpdate();
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        var to = new Vector3(44, 0, 0);
        currentBaller.ForwardTo(to, 2f, to);

        // Deactivates once x passes 36; the sqr_back_range value is used here as a plain
        // coordinate.
        if (currentBaller.transform.position.x > sqr_back_range)
        {
            gameObject.SetActive(false);
        }
    }
}
