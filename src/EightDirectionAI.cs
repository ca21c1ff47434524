/*
 * Picks a pass target from the joystick's eight-way input and aims the pass. think consumes a
 * one-shot joystick flag and lets only team A's holder act. findPassedBaller calls
 * getBallersByAngle, which turns the input into a world vector with getDirection and stores it in
 * direction_. That search returns same-team outfield players inside a 90-degree cone around the
 * vector, nearest first. GenerateBallNewPosition falls back on the stored direction_ when the cone
 * is empty, and the search also advances pass-training steps each time it runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class EightDirectionAI : PassAI
{
    /// <summary>
    /// Written only by getBallersByAngle and read by GenerateBallNewPosition, so the fallback kick
    /// uses the direction from the latest search.
    /// </summary>
    Vector3 direction_ ;

    /// <summary>
    /// Half-width of the selection cone in degrees: a player qualifies when its bearing from the
    /// turned reference lies within ±45.
    /// </summary>
    float referAngle_ = 45;

    /// <summary>
    /// World-space vectors per input: up is −x, down +x, left −z, right +z; the diagonals use 0.72
    /// per axis, a length of about 1.02.
    /// </summary>
    public Vector3 directionUp = new Vector3(-1, 0, 0);
    public Vector3 directionDown = new Vector3(1, 0, 0);
    public Vector3 directionLeft = new Vector3(0, 0, -1);
    public Vector3 directionRight = new Vector3(0, 0, 1);

    public Vector3 directionLeftUp = new Vector3(-0.72f, 0, -0.72f);
    public Vector3 directionRightUp = new Vector3(-0.72f, 0, 0.72f);
    public Vector3 directionLeftDown = new Vector3(0.72f, 0, -0.72f);
    public Vector3 directionRightDown = new Vector3(0.72f, 0, 0.72f);

    public EightDirectionAI()
    {
        param = AnimatorParam.Pass;
        // Adds to the inherited ratio rather than replacing it.
        ratio += 0.11f;
        priority = AIPriority.Immediately;
        colorButton = 1;
        type = AIType.Joystick;
    }

    protected override bool think(Baller baller)
    {
        // The flag is cleared whenever it is found set, whatever team the asking baller is on, so
        // each joystick move is handled at most once.
        if (CoreGameManager.current.isUseJoystickMove)
        {
            CoreGameManager.current.isUseJoystickMove = false;
            if (baller.team == CoreGameManager.current.teamA)
            {
                return true;
            }
        }
        return false;
    }

    protected override Baller findPassedBaller(Baller currentBaller)
    {
        Baller nextBaller = null;

        //获取角度范围内的球员
        Baller[] ballers = getBallersByAngle(currentBaller);

        if (ballers.Length > 0)
        {
            nextBaller = ballers[0];
        }

        return nextBaller;
    }

    protected override Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        // Example: holder at (0,0,0) with input up gives (−15,0,0); a diagonal moves 10.8 along
        // each axis.
        if (nextBaller == null)
            return currentBaller.transform.position + (direction_ * 15);
        else
            return base.GenerateBallNewPosition(currentBaller, football, nextBaller);
    }

    //获取角度范围的球员
    private Baller[] getBallersByAngle(Baller currentBaller)
    {
        List<Baller> ballerList = new List<Baller>();

        // The shared scene object is moved on every call to serve as a frame at the holder's
        // position, lifted 0.5, with the holder's rotation.
        GameObject reference = Object.FindObjectOfType<ReferenceObject>().gameObject;

        reference.transform.position = currentBaller.transform.position + Vector3.up * 0.5f;
        reference.transform.rotation = currentBaller.transform.rotation;

        direction_ = getDirection();

        //算出方向与面向角的 夹角
        float angle = Vector3.Angle(direction_, currentBaller.transform.forward);
        Vector3 dir = direction_;
        Vector3 self = ((Vector3)currentBaller.transform.forward);
        // Vector3.Angle is unsigned (0 to 180), so the sign of the cross product's y picks the
        // side; forward (0,0,1) with input up (−1,0,0) gives 90 and cross y −1, so the reference
        // turns −90 and its forward becomes (−1,0,0).
        Vector3 cross = Vector3.Cross(self.normalized, dir.normalized);
        //得出左右方向
        if (cross.y < 0) angle *= -1;

        // After this turn the reference's local +z points along direction_, so local coordinates
        // give bearings from the input direction.
        reference.transform.Rotate(0, angle, 0);
        Vector3 referPoint = reference.transform.TransformPoint(Vector3.forward);

        //遍历所有球员，选出在其范围内的球员
        for (int i = 0, j = currentBaller.team.ballers.Length; i < j; i++)
        {
            Baller target = currentBaller.team.ballers[i];

            //自己或守门员不做比较
            if (target == currentBaller || target.positionType == CardPostionMini.GK) continue;

            // Atan2(x, z) of the local position is the bearing from the reference's forward: local
            // (1,0,1) is 45 degrees and kept, (2,0,1) is about 63 and dropped.
            Vector3 targetLocalPosition = reference.transform.InverseTransformPoint(target.transform.position);

            //算出基于参考角度的偏移角
            if (Mathf.Abs(Mathf.Atan2(targetLocalPosition.x, targetLocalPosition.z) * Mathf.Rad2Deg) <= referAngle_)
            {
                ballerList.Add(target);
            }
        }

        // Sorted by distance from the lifted reference point, so ballers[0] is the nearest
        // candidate, used both as the pass target and by the training checks.
        Baller[] ballers = ballerList.OrderBy(a =>
        {
            return Vector3.Distance(reference.transform.position, a.transform.position);
        })
          .ToArray();
        if (CoreGameManager.current.matchState == MatchState.TrainGame2PersonPass)
        {
            // Only one two-person step is tested per call, since the reverse step is looked at
            // only when this one is inactive; 80031 to 80032 or 80042 to 80043 closes it and sets
            // LockEightDirection.
            if (GM.current.playerClub.is2PersonPassMeiXiPassToSuYaLeiSi())
            {
                if (ballers.Length >= 1)
                {
                    if ((currentBaller.data.id == 80031 && ballers[0].data.id == 80032) || (currentBaller.data.id == 80042 && ballers[0].data.id == 80043))
                    {
                        GM.current.playerClub.close2PersonPassMeiXiPassToSuYaLeiSi();
                        CoreGameManager.current.LockEightDirection = true;
                    }

                }
            }
            else if (GM.current.playerClub.is2PersonPassSuYaLeiSiPassToMeiXi() && ballers.Length >= 1 && ((currentBaller.data.id == 80032 && ballers[0].data.id == 80031) || (currentBaller.data.id == 80043 && ballers[0].data.id == 80042)))
            {
                // The reverse pairs, 80032 to 80031 or 80043 to 80042, close the second step
                // without touching LockEightDirection.
                GM.current.playerClub.close2PersonPassSuYaLeiSiPassToMeiXi();
            }
        }
        else if (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass)
        {
            // Steps are tested in the order AToB, BToC, CToA and only the first active one can
            // close per call; all three accept the same pairs, any two different ids within
            // 80031–80033 or within 80041–80043.
            if (GM.current.playerClub.is3PersonPassAToB())
            {
                if (ballers.Length >= 1 && ((currentBaller.data.id == 80031 && ballers[0].data.id == 80033) || (currentBaller.data.id == 80031 && ballers[0].data.id == 80032) || (currentBaller.data.id == 80041 && ballers[0].data.id == 80043) || (currentBaller.data.id == 80041 && ballers[0].data.id == 80042) || (currentBaller.data.id == 80033 && ballers[0].data.id == 80032) || (currentBaller.data.id == 80033 && ballers[0].data.id == 80031) || (currentBaller.data.id == 80043 && ballers[0].data.id == 80042) || (currentBaller.data.id == 80043 && ballers[0].data.id == 80041) || (currentBaller.data.id == 80032 && ballers[0].data.id == 80031) || (currentBaller.data.id == 80032 && ballers[0].data.id == 80033) || (currentBaller.data.id == 80042 && ballers[0].data.id == 80041) || (currentBaller.data.id == 80042 && ballers[0].data.id == 80043)))
                {
                    GM.current.playerClub.close3PersonPassAToB();
                    CoreGameManager.current.passSuccesCount++;
                }
            }
            else if (GM.current.playerClub.is3PersonPassBToC())
            {
                if (ballers.Length >= 1 && ((currentBaller.data.id == 80031 && ballers[0].data.id == 80033) || (currentBaller.data.id == 80031 && ballers[0].data.id == 80032) || (currentBaller.data.id == 80041 && ballers[0].data.id == 80043) || (currentBaller.data.id == 80041 && ballers[0].data.id == 80042) || (currentBaller.data.id == 80033 && ballers[0].data.id == 80032) || (currentBaller.data.id == 80033 && ballers[0].data.id == 80031) || (currentBaller.data.id == 80043 && ballers[0].data.id == 80042) || (currentBaller.data.id == 80043 && ballers[0].data.id == 80041) || (currentBaller.data.id == 80032 && ballers[0].data.id == 80031) || (currentBaller.data.id == 80032 && ballers[0].data.id == 80033) || (currentBaller.data.id == 80042 && ballers[0].data.id == 80041) || (currentBaller.data.id == 80042 && ballers[0].data.id == 80043)))
                {
                    GM.current.playerClub.close3PersonPassBToC();
                    CoreGameManager.current.passSuccesCount++;
                }
            }
            else if (GM.current.playerClub.is3PersonPassCToA())
            {
                if (ballers.Length >= 1 && ((currentBaller.data.id == 80031 && ballers[0].data.id == 80033) || (currentBaller.data.id == 80031 && ballers[0].data.id == 80032) || (currentBaller.data.id == 80041 && ballers[0].data.id == 80043) || (currentBaller.data.id == 80041 && ballers[0].data.id == 80042) || (currentBaller.data.id == 80033 && ballers[0].data.id == 80032) || (currentBaller.data.id == 80033 && ballers[0].data.id == 80031) || (currentBaller.data.id == 80043 && ballers[0].data.id == 80042) || (currentBaller.data.id == 80043 && ballers[0].data.id == 80041) || (currentBaller.data.id == 80032 && ballers[0].data.id == 80031) || (currentBaller.data.id == 80032 && ballers[0].data.id == 80033) || (currentBaller.data.id == 80042 && ballers[0].data.id == 80041) || (currentBaller.data.id == 80042 && ballers[0].data.id == 80043)))
                {
                    GM.current.playerClub.close3PersonPassCToA();
                    CoreGameManager.current.passSuccesCount++;
                }
            }
        }

        return ballers;   
    }

    private Vector3 getDirection()
    {
        // When team B attacks, the synced value cast to the enum replaces the local input.
        EightDirections direction = CoreGameManager.current.eightDirection;

        if (CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamB)
        {
            direction =(EightDirections)CoreGameManager.current.synceightDirection;
        }

        // Defaults to up, so a value matching none of the eight cases still yields a direction.
        Vector3 directionVector = directionUp;

        if (direction == EightDirections.DirectionUp)
            directionVector = directionUp;

        else if (direction == EightDirections.DirectionDown)
            directionVector = directionDown;

        else if (direction == EightDirections.DirectionLeft)
            directionVector = directionLeft;

        else if (direction == EightDirections.DirectionRight)
            directionVector = directionRight;

        else if (direction == EightDirections.DirectionLeftUp)
            directionVector = directionLeftUp;

        else if (direction == EightDirections.DirectionLeftDown)
            directionVector = directionLeftDown;

        else if (direction == EightDirections.DirectionRightUp)
            directionVector = directionRightUp;

        else if (direction == EightDirections.DirectionRightDown)
            directionVector = directionRightDown;

        return directionVector;
    }

}
