/*
 * Picks a dribbling destination for the ball carrier from the attack-area table, keyed by the
 * team's attack tactic and the carrier's card position. The constructor reads the area's x range
 * and its dribbling limit, and draws a random x in that range. It then chooses the destination z
 * and a speed factor from where the carrier stands relative to that limit and to z ±42.5, with the
 * signs mirrored for team B.
 */
using UnityEngine;
using System.Linq;

public class DribblingTarget
{
    [SerializeField]
    public float X1;
    [SerializeField]
    public float X2;
    [SerializeField]
    public float Y1;            // 该带球点带球上限
    [SerializeField]
    public float Y2;
    [SerializeField]
    public Vector3 withBallTarget;
    public Vector3 withoutBallTarget;
    int id;

    AttackArea _atkArea;

    public float velocityFactor;    // 带球速度因子

    public DribblingTarget(Football football, Baller currentBaller)
    {
        //datatable
        var cardPosition = (int)currentBaller.scopeOfActivities.cardPosition;
        var aiId = CCEntityFactory.create<Tactics>(currentBaller.team.data.lineup.tacticsAttackId).aiId;      //1-17
        if (cardPosition != 1 && aiId <= 8)
        {
            // Rows come eleven per tactic, starting at aiId 3; for example, aiId 5 and
            // cardPosition 4 give id 2*11+3 = 25. Otherwise id keeps its default of 0.
            id = (aiId - 3) * 11 + (cardPosition - 1);
        }

        Debug.Log("XXXX Id is:" + id);

        var atkAreas = CCEntityFactory.createBySource<AttackArea>();
        Debug.Log(atkAreas.Length);
        var atkArea = atkAreas.FirstOrDefault(a => { return a.id == id; });
        X1 = atkArea.X1;
        X2 = atkArea.X2;
        Y1 = atkArea.Y1 + 36f;  //限带球上限

        float x = Random.Range(X1, X2);
        float ballerZ = currentBaller.transform.position.z;
        float offset_direction = 0;       
        float forceMove_y = 0;       
        
        if (currentBaller.team == CoreGameManager.current.teamA)
        {
            offset_direction = 1;
            // For team A, a carrier short of the limit heads to the limit itself at 0.7 speed.
            // Beyond the limit, the target moves to z 52.5 at 0.8, and past 42.5 the x range also
            // narrows to ±3.66.
            if (ballerZ < Y1)
            {
                forceMove_y = offset_direction * Y1;
                velocityFactor = 0.7f;
            }
            else if (ballerZ >= Y1  && ballerZ < 42.5f)
            {
                forceMove_y = 52.5f;
                velocityFactor = 0.8f;
            }
            else if (ballerZ > 42.5f)
            {
                x = Random.Range(-3.66f, 3.66f);
                forceMove_y = 52.5f;
                velocityFactor = 0.8f;
            }
        }
        else if (currentBaller.team == CoreGameManager.current.teamB)
        {
            offset_direction = -1;
            if (ballerZ > offset_direction * Y1)
            {
                forceMove_y = offset_direction * Y1;
                velocityFactor = 0.7f;
            }
            else if (ballerZ <= offset_direction * Y1 && ballerZ > -42.5f)
            {
                forceMove_y = -52.5f;
                velocityFactor = 0.8f;    
            }
            else if (ballerZ < -42.5f)
            {
                x = Random.Range(-3.66f, 3.66f);
                forceMove_y = -52.5f;
                velocityFactor = 0.8f;
            }
        }
        else
        {
            Debug.LogWarning("chaos state:god bless u");
        }

        withBallTarget = new Vector3(x, 0.105f,forceMove_y);
    }
}
