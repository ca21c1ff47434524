/*
 * Turns an eight-way joystick input into a pass. It picks the nearest outfield teammate inside a
 * 90-degree cone around the chosen direction. When nobody is in the cone, it sends the ball 15
 * units along that direction instead. think consumes the shared joystick flag, then
 * findPassedBaller calls getBallersByAngle, which stores direction_. GenerateBallNewPosition reads
 * direction_ afterwards, so it relies on findPassedBaller having run first for the same pass.
 * While choosing, it also checks scripted pass-training steps and closes the one whose expected
 * passer/receiver id pair matches the nearest candidate.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System.Linq;

public class PRIVORAEightDirectionAI : PRIVORAPassAI
{
    /// <summary>
    /// World-space pass direction from the last getBallersByAngle call. GenerateBallNewPosition
    /// reads it when there is no receiver, so it only means something after that call.
    /// </summary>
    Vector3 direction_;
    /// <summary>
    /// Half-width of the receiver cone in degrees. Teammates up to 45 degrees either side of
    /// direction_ qualify, giving a 90-degree cone.
    /// </summary>
    float referAngle_ = 45f;
    /// <summary>
    /// These vectors map joystick directions to world axes: up is -x, down +x, left -z, right +z.
    /// The diagonals use 0.72 per axis, a length of about 1.02. Only their direction matters to the
    /// angle test, but the no-receiver target scales with their length (about 15.3 units instead of
    /// 15).
    /// </summary>
    public Vector3 directionUp = new Vector3(-1, 0, 0);
    public Vector3 directionDown = new Vector3(1, 0, 0);
    public Vector3 directionLeft = new Vector3(0, 0, -1);
    public Vector3 directionRight = new Vector3(0, 0, 1);
    public Vector3 directionLeftUp = new Vector3(-0.72f, 0, -0.72f);
    public Vector3 directionRightUp = new Vector3(-0.72f, 0, 0.72f);
    public Vector3 directionLeftDown = new Vector3(0.72f, 0, -0.72f);
    public Vector3 directionRightDown = new Vector3(0.72f, 0, 0.72f);

    public PRIVORAEightDirectionAI()
    {
        param = PRIVORAAnimatorParam.Pass;
        // ratio is raised from whatever the base constructor set, not replaced.
        ratio += 0.11f;
        priority = DFCAIPriority.Immediately;
        colorButton = 1;
        type = DFCAIType.Joystick;
    }

    /// <summary>
    /// Fires once per joystick press. The shared isUseJoystickMove flag is cleared on any baller's
    /// check, so a teamB baller that sees the flag first consumes it and returns false.
    /// </summary>
    protected override bool think(PRIVORABaller baller)
    {
        if (PRIVORACoreGameManager.current.isUseJoystickMove)
        {
            PRIVORACoreGameManager.current.isUseJoystickMove = false;
            if (baller.team == PRIVORACoreGameManager.current.teamA)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the closest candidate from getBallersByAngle, or null when the cone is empty. The
    /// null case is what makes GenerateBallNewPosition pass into space.
    /// </summary>
    protected override PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
    {
        PRIVORABaller nextBaller = null;
        var ballers = getBallersByAngle(currentBaller);

        if (ballers.Length != 0)
        {
            nextBaller = ballers[0];
        }
        return nextBaller;
    }

    protected override Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
    {
        if (nextBaller == null)
        {
            // Example: direction Right (0,0,1) from a passer at (5,0,2) targets (5,0,17).
            return currentBaller.transform.position + direction_ * 15.0f;
        }
        else
        {
            return base.GenerateBallNewPosition(currentBaller, football, nextBaller);
        }
    }

    /// <summary>
    /// Also moves the scene's PRIVORAReferenceObject and advances the drill steps as a side effect. The
    /// caller relies on direction_ being set here.
    /// </summary>
    private PRIVORABaller[] getBallersByAngle(PRIVORABaller currentBaller)
    {
        List<PRIVORABaller> list_bals = new List<PRIVORABaller>();

        // A PRIVORAReferenceObject must exist in the scene. The result of FindObjectOfType is used
        // without a null check.
        var reference = FindObjectOfType<PRIVORAReferenceObject>().gameObject;
        // The reference object is parked 0.5 above the passer and copies its facing. After the
        // Rotate below, its forward axis points along direction_, and its local space is used for
        // the cone test.
        reference.transform.position = currentBaller.transform.position + Vector3.up * 0.5f;
        reference.transform.rotation = currentBaller.transform.rotation;
        direction_ = getDirection();
        var ___angle = Vector3.Angle(direction_, currentBaller.transform.forward);
        // Vector3.Angle is unsigned (0 to 180), so the sign of the cross product's y chooses the
        // turn. A direction 90 degrees to the passer's left gives -90, and the reference turns
        // left.
        if (Vector3.Cross(currentBaller.transform.forward.normalized, direction_.normalized).y < 0) ___angle *= -1;
        reference.transform.Rotate(0, ___angle, 0);
        reference.transform.TransformPoint(Vector3.forward);
        PRIVORABaller _baller = null;

        // Only the passer's own team is scanned, and neither the passer nor a goalkeeper can
        // become a candidate.
        for (int i = 0, j = currentBaller.team.ballers.Length; i < j; i++)
        {
            _baller = currentBaller.team.ballers[i];

            if (_baller == currentBaller) continue;
            if (_baller.positionType == PRIVORACardPostionMini.GK) continue;
            var ___vec = reference.transform.InverseTransformPoint(_baller.transform.position);
            // Atan2(x, z) of the local position is the horizontal bearing from the reference's
            // forward axis, and height is ignored. Example: local (3,0,4) gives about 36.9 degrees
            // and is kept; (5,0,4) gives about 51.3 and is dropped.
            if (Mathf.Abs(Mathf.Atan2(___vec.x, ___vec.z) * Mathf.Rad2Deg) <= referAngle_) list_bals.Add(_baller);
        }

        // Sorted nearest first, measured from the reference point 0.5 above the passer. Element 0
        // becomes the receiver.
        var bals = list_bals.OrderBy(a => Vector3.Distance(reference.transform.position, a.transform.position)).ToArray();

        // The drill checks below look only at the nearest candidate at selection time. When it
        // matches an accepted passer/receiver id pair, the current step on the player club is
        // closed.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame2PersonPass)
        {
            if (DFCGM.current.PRIVORAPlayerClub.is2PersonPassMeiXiPassToSuYaLeiSi())
            {
                if (bals.Length >= 1 &&
                      ((currentBaller.data.id == 80031 && bals[0].data.id == 80032) || (currentBaller.data.id == 80042 && bals[0].data.id == 80043)))
                {
                    DFCGM.current.PRIVORAPlayerClub.close2PersonPassMeiXiPassToSuYaLeiSi();
                    // Only this drill step also sets LockEightDirection on the game manager.
                    PRIVORACoreGameManager.current.LockEightDirection = true;
                }

            }
            else if (DFCGM.current.PRIVORAPlayerClub.is2PersonPassSuYaLeiSiPassToMeiXi())
            {
                if (bals.Length >= 1 &&
                      ((currentBaller.data.id == 80032 && bals[0].data.id == 80031) || (currentBaller.data.id == 80043 && bals[0].data.id == 80042)))
                {
                    DFCGM.current.PRIVORAPlayerClub.close2PersonPassSuYaLeiSiPassToMeiXi();
                }
            }
        }
        else if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass)
        {
            if (DFCGM.current.PRIVORAPlayerClub.is3PersonPassAToB())
            {
                // Each three-person step accepts the same twelve ordered pairs, which cover any
                // pass between two members of either id trio. Closing a step adds one to
                // passSuccesCount, and the else-if chain closes at most one step per call.
                if (bals.Length >= 1.0 &&
                      ((currentBaller.data.id == 80031 && bals[0].data.id == 80033) ||
                      (currentBaller.data.id == 80031 && bals[0].data.id == 80032) ||
                      (currentBaller.data.id == 80041 && bals[0].data.id == 80043) ||
                      (currentBaller.data.id == 80041 && bals[0].data.id == 80042) ||
                      (currentBaller.data.id == 80033 && bals[0].data.id == 80032) ||
                      (currentBaller.data.id == 80033 && bals[0].data.id == 80031) ||
                      (currentBaller.data.id == 80043 && bals[0].data.id == 80042) ||
                      (currentBaller.data.id == 80043 && bals[0].data.id == 80041) ||
                      (currentBaller.data.id == 80032 && bals[0].data.id == 80031) ||
                      (currentBaller.data.id == 80032 && bals[0].data.id == 80033) ||
                      (currentBaller.data.id == 80042 && bals[0].data.id == 80041) ||
                      (currentBaller.data.id == 80042 && bals[0].data.id == 80043)))
                {
                    DFCGM.current.PRIVORAPlayerClub.close3PersonPassAToB();
                    PRIVORACoreGameManager.current.passSuccesCount += 1;
                }

            }
            else if (DFCGM.current.PRIVORAPlayerClub.is3PersonPassBToC())
            {
                if (bals.Length >= 1 &&
                     ((currentBaller.data.id == 80031 && bals[0].data.id == 80033) ||
                     (currentBaller.data.id == 80031 && bals[0].data.id == 80032) ||
                     (currentBaller.data.id == 80041 && bals[0].data.id == 80043) ||
                     (currentBaller.data.id == 80041 && bals[0].data.id == 80042) ||
                     (currentBaller.data.id == 80033 && bals[0].data.id == 80032) ||
                     (currentBaller.data.id == 80033 && bals[0].data.id == 80031) ||
                     (currentBaller.data.id == 80043 && bals[0].data.id == 80042) ||
                     (currentBaller.data.id == 80043 && bals[0].data.id == 80041) ||
                     (currentBaller.data.id == 80032 && bals[0].data.id == 80031) ||
                     (currentBaller.data.id == 80032 && bals[0].data.id == 80033) ||
                     (currentBaller.data.id == 80042 && bals[0].data.id == 80041) ||
                     (currentBaller.data.id == 80042 && bals[0].data.id == 80043)))
                {
                    DFCGM.current.PRIVORAPlayerClub.close3PersonPassBToC();
                    PRIVORACoreGameManager.current.passSuccesCount += 1;
                }
            }
            else if (DFCGM.current.PRIVORAPlayerClub.is3PersonPassCToA())
            {

                if (bals.Length >= 1)
                {
                    if (currentBaller.data.id == 80031 && bals[0].data.id == 80033 ||
                     (currentBaller.data.id == 80031 && bals[0].data.id == 80032) ||
                     (currentBaller.data.id == 80041 && bals[0].data.id == 80043) ||
                     (currentBaller.data.id == 80041 && bals[0].data.id == 80042) ||
                     (currentBaller.data.id == 80033 && bals[0].data.id == 80032) ||
                     (currentBaller.data.id == 80033 && bals[0].data.id == 80031) ||
                     (currentBaller.data.id == 80043 && bals[0].data.id == 80042) ||
                     (currentBaller.data.id == 80043 && bals[0].data.id == 80041) ||
                     (currentBaller.data.id == 80032 && bals[0].data.id == 80031) ||
                     (currentBaller.data.id == 80032 && bals[0].data.id == 80033) ||
                     (currentBaller.data.id == 80042 && bals[0].data.id == 80041) ||
                     (currentBaller.data.id == 80042 && bals[0].data.id == 80043))
                    {
                        DFCGM.current.PRIVORAPlayerClub.close3PersonPassCToA();
                        PRIVORACoreGameManager.current.passSuccesCount += 1;
                    }
                }
            }
        }
        return bals;
    }
    /// <summary>
    /// Reads the attacking side's input: eightDirection normally, synceightDirection when teamB is
    /// attacking.
    /// </summary>
    private Vector3 getDirection()
    {
        PRIVORAEightDirections direction = PRIVORACoreGameManager.current.eightDirection;
        if (PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamB)
            direction = PRIVORACoreGameManager.current.synceightDirection;

        // Any enum value not matched below falls back to directionUp.
        Vector3 direc = directionUp;
        if (direction == PRIVORAEightDirections.DirectionUp)
        {
            direc = directionUp;
        }
        else if (direction == PRIVORAEightDirections.DirectionDown)
        {
            direc = directionDown;
        }
        else if (direction == PRIVORAEightDirections.DirectionLeft)
        {
            direc = directionLeft;
        }
        else if (direction == PRIVORAEightDirections.DirectionRight)
        {
            direc = directionRight;
        }
        else if (direction == PRIVORAEightDirections.DirectionLeftUp)
        {
            direc = directionLeftUp;
        }
        else if (direction == PRIVORAEightDirections.DirectionLeftDown)
        {
            direc = directionLeftDown;
        }
        else if (direction == PRIVORAEightDirections.DirectionRightUp)
        {
            direc = directionRightUp;
        }
        else if (direction == PRIVORAEightDirections.DirectionRightDown)
        {
            direc = directionRightDown;
        }
        return direc;
    }
}
