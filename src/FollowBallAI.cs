/*
 * Keeps a baller at a set distance from the ball and manages match music. Each execute call plays
 * the timeout sound once and restarts a random background track when needed. It then picks a
 * target point and speed from distance bands to the ball. Later rules for the goal-line zone, a
 * ball within 3 units and a goalkeeper last holder override earlier ones in that order. On timeout
 * the baller walks off toward x 44 instead.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class FollowBallAI : SingleMatchNoramlAI
{
    /// <summary>
    /// Squared distances, so the bands sit at 15, 11, 10, 7 and 6 units.
    /// </summary>
    const float sqr_fast_run_range = 225f;
    const float sqr_run_range = 121f;
    const float sqr_walk_range = 100f;
    const float sqr_stand_range = 49f;
    const float sqr_back_range = 36f;

    StringBuilder sb = new StringBuilder();

    /// <summary>
    /// Cleared after the timeout sound so it plays once per instance.
    /// </summary>
    bool flagOfTimeOut = true;

    public FollowBallAI()
    {
        priority = AIPriority.Low;

        level++;

        param = AnimatorParam.RefereeFoul;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        if (CoreGameManager.current.matchState == MatchState.Timeout && flagOfTimeOut)
        {
            CMM.current.backgroudMusic.Stop();
            CMM.current.soundEffect.volume = 1;

            CMM.current.playSoundEffect("Audio/_14RefereeTimeOut");
            flagOfTimeOut = false;
        }

        if (CMM.current.oldBackgroundMusicName.Contains("enterCoreGame") || !CMM.current.backgroudMusic.isPlaying)
        {

            //播放比赛音乐
            CMM.current.backgroudMusic.loop = false;
            // The int overload excludes the upper bound, giving 1 to 4; an established club in a
            // YoungCup match drawing 2 plays "Audio/_31GameBackgroud32".
            int ran = UnityEngine.Random.Range(1, 5);
            CMM.current.backgroudMusic.volume = 1;
            sb.Remove(0, sb.Length);
            string se = "_31GameBackgroud";
            if (GM.current.playerClub.isNewClub())
                se += "1";
            else if (CoreGameManager.currentMatchType == MatchType.YoungCup)
                se += "3";
            else
                se += "2";
            sb.Append("Audio/").Append(se).Append(ran.ToString());

            CMM.current.playBackgroudMusic(sb.ToString());
        }
        // During a timeout this silences the background music, including any track the block above
        // just started, plus two backup effect sources.
        if (CoreGameManager.current.matchState == MatchState.Timeout)
        {
            CMM.current.backgroudMusic.Stop();
            CMM.current.soundEffectBackup5.Stop();
            CMM.current.soundEffectBackup2.Stop();
        }

        Football football = CoreGameManager.current.football;

        if (CoreGameManager.current.matchState == MatchState.Timeout)
        {
            stopThisAi(currentBaller);
            yield break;
        }

        // 裁判与球 方向
        Vector3 direction = football.transform.position - currentBaller.transform.position;

        // 裁判与球 大地平面 距离平方
        float sqr_magnitude = direction.sqrMagnitude;

        // 速度模数
        float modulus = 1;

        // Bands: 10–11 walk at 0.5, 11–15 run at 1.5, beyond 15 run at 2.5, 7–10 stand; 6–7,
        // anything nearer, or a distance exactly on a boundary steps away at 0.5. Height still
        // counts here, since y is zeroed only after normalizing.
        if (sqr_magnitude > sqr_walk_range && sqr_magnitude < sqr_run_range)
        {
            modulus = 0.5f;
        }
        else if (sqr_magnitude > sqr_run_range && sqr_magnitude < sqr_fast_run_range)
        {
            modulus = 1.5f;
        }
        else if (sqr_magnitude > sqr_fast_run_range)
        {
            modulus = 2.5f;
        }
        else if (sqr_magnitude < sqr_walk_range && sqr_magnitude > sqr_stand_range)
        {
            modulus = 0;
        }
        else if (sqr_magnitude < sqr_stand_range && sqr_magnitude > sqr_back_range)
        {
            direction = -direction;
            modulus = 0.5f;
        }
        else
        {
            direction = -direction;
            modulus = 0.5f;
        }

        // 方向归一
        direction = direction.normalized;

        // 大地平面
        direction.y = 0;

        // The direction had unit length before y was zeroed, so this target is at most one unit
        // away horizontally.
        Vector3 position = currentBaller.transform.position + direction;

        float goal_area_width = GM.current.field.GoalAreaWidth;

        // Example: length 100 and goal area width 5.5 give a border of 41.5 at either end.
        float border = GM.current.field.Length * 0.5f - goal_area_width - 3f;

        // 底线战术
        if (UnityEngine.Mathf.Abs(position.z) > border && UnityEngine.Mathf.Abs(currentBaller.transform.position.z) < border + 1)
        {
            //（当前的位置和当前的球员的位置）的距离接近
            if ((position - currentBaller.transform.position).sqrMagnitude < 1f)
            {
                position = currentBaller.transform.position;
            }
            //（球跟（当前的位置和当前的球员的位置））的距离不在5~15之间
            if (UnityEngine.Mathf.Abs(football.transform.position.x - currentBaller.transform.position.x) < 5 || UnityEngine.Mathf.Abs(football.transform.position.x - currentBaller.transform.position.x) > 15)
            {
                // Keeps the baller 10 units to its own side of the ball in x whenever the x gap is
                // under 5 or over 15.
                if (football.transform.position.x - currentBaller.transform.position.x > 0)
                {
                    position.x = football.transform.position.x - 10;
                }
                else
                {
                    position.x = football.transform.position.x + 10;
                }
            }

            // Clamps the target onto the border line at whichever end it is heading to.
            position.z = position.z > 0 ? border : -border;

            modulus = 0.4f;
        }

        //当球和裁判距离过近时
        if (Vector3.Distance(currentBaller.transform.position, football.transform.position) < 3)
        {

            float symbol = 0;
            float middle = 0;
            //如果当前球员在右侧 
            if (currentBaller.transform.position.x > 0)
            {
                symbol = 1;
            }
            else
            {
                symbol = -1;
            }
            //如果球的z方向速度==0 就接近一直朝线
            if (football.GetComponent<Rigidbody>().velocity.z == 0)
            {
                // Subtracting the baller's z pulls the target toward z 0.
                position = position + new Vector3(0, 0, -currentBaller.transform.position.z);
            }
            else
            {

                // Ball velocity x 2 and z 4 with the baller on the x>0 side give middle −0.5 and
                // an offset of (1, 0, −0.5).
                middle = -(football.GetComponent<Rigidbody>().velocity.x * symbol / football.GetComponent<Rigidbody>().velocity.z);

                position = position + new Vector3(symbol, 0, middle);
            }

            modulus = 3;
        }

        //点球时的边线之外处理
        if (CoreGameManager.current.lastHoldingBaller && CoreGameManager.current.lastHoldingBaller.positionType == CardPostionMini.GK)
        {
            // Fixed spot chosen by the goalkeeper's half; it overrides every earlier target.
            Vector3 direction2 = new Vector3(-15, 0, -20f);
            if (CoreGameManager.current.lastHoldingBaller.transform.position.z > 0)
            {
                direction2 = new Vector3(-15, 0, 20f);
            }
            position = direction2;
            modulus = 2f;
        }

        onBeforeRealExecute(currentBaller, null);
        // Band values are tripled here, so a standing band of 0 stays 0.
        currentBaller.ForwardTo(position, modulus * 3, football.transform.position);

        yield return new WaitForFixedUpdate();
    }


    protected override void stopThisAi(Baller currentBaller)
    {
        // Keeps heading for (44,0,0) on each call and deactivates gameObject only once x passes
        // 36.
        Vector3 target = new Vector3(44, 0, 0);
        currentBaller.ForwardTo(target, 2, target);

        if (currentBaller.transform.position.x > 36)
        {
            gameObject.SetActive(false);
        }
    }

}
