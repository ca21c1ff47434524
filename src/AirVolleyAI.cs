/*
 * Adapts the heading-shot behaviour into an air volley. The constructor retunes the inherited
 * settings, and the overrides pick the kicking foot, offset the stand point and move the player
 * toward the target.
 */
using UnityEngine;

public class AirVolleyAI : HeadingShootSkillAI
{
    public AirVolleyAI()
    {
        level = 8;
        cannotHitY = -0.5f;
        ratio -= 0.02f;
        param = AnimatorParam.AirVolley;
    }

    protected override DirData genDirData(Baller currentBaller, Football football)
    {
        float dir = 1f;
        Transform trans = currentBaller.rightFootTransform;
        // If the ball starts at a greater x than the player, dir becomes -1 and the left foot is
        // used; an equal x keeps the right foot.
        if (football.trajectory.initPosition.x > currentBaller.transform.position.x)
        {
            dir = -1f;
            trans = currentBaller.leftFootTransform;
        }
        return new DirData() { dir = dir, trans = trans };
    }

    protected override void beginAnimation(Baller currentBaller)
    {
        base.beginAnimation(currentBaller);
        currentBaller.isHeadIKEnabled = true;
    }
    protected override Vector3 getStandPos(Vector3 fallPos, Baller currentBaller, Football football)
    {
        // The player stands 0.35 back along the attack direction and 0.35 sideways, toward +x when
        // the ball started at negative x.
        return fallPos - currentBaller.team.attackForward * 0.35f + (football.trajectory.initPosition.x < 0 ? Vector3.right : Vector3.left) * 0.35f;
    }
    protected override void executeDirect(Baller currentBaller, Vector3 target)
    {
        currentBaller.ForwardTo(target);
    }
 
}
