/*
 * Runs a goal kick for the ball holder while the match state is GoalKick. execute hides the
 * restart behind a splash, places keeper and ball, waits for the kick animation, sends both teams
 * back to formation, then picks a receiver and passes. generateNextBaller chooses the receiver and
 * stores the landing point in newPositonForBall_, which execute reads in passBall right after, so
 * that call must come first. Speed-up flags on every BallOnKeeperAI are switched on during the
 * setup and off after the kick.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;



public class GoalKickAI : SingleMatchNoramlAI
{
    /// <summary>
    /// Scratch list reused by each generateNextBaller call; it is cleared at the start of every
    /// call.
    /// </summary>
    List<Baller> tempBallers1 = new List<Baller>();
    Vector3 newPositonForBall_;

    /// <summary>
    /// Seconds waited after the ball is frozen at the keeper's feet and before the kick.
    /// </summary>
    public float waittime = 3.8f;

    public GoalKickAI()
    {
        priority=AIPriority.Higher;
        level += 1;
        ratio = 0.34f;
        param=null;
    }

    protected override bool ready(Baller currentBaller)
    {
        return CoreGameManager.current.matchState == MatchState.GoalKick && baseReady(currentBaller);
    }

    protected override bool think(Baller currentBaller)
    {
        return currentBaller.isHolder();
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        {
            bool isNeedChhangeBaller = false;
            // The callback runs behind the splash; when a substitution is pending it swaps
            // ballers, flags the card board and aborts the kick.
            yield return StartCoroutine(CoreGameManager.current.openDisplaySplash(() => {
                if (GM.current.playerClub.isChangeBaller)
                {
                    GM.current.playerClub.isChangeBaller = false;
                    CoreGameManager.current.changeTeamBaller();
                    CoreGameManager.current.isYellowCardNeedShow = true;
                    isNeedChhangeBaller = true;
                }
            }));
            if (isNeedChhangeBaller)
            {//判断 有人换人
                yield break;
            }
        }

        CoreGameManager.current.forceCloseShootCamera();
        GoalKeeper keeper = currentBaller as GoalKeeper;
        Football football = CoreGameManager.current.football;

        football.setColliderEnabled(true);
        football.setCollosionEnabled(true);

        Vector3 position = keeper.team.goalKickPoint;
        int Sign = 1;
        // Sign makes the keeper's x offset lean toward the ball's side of the pitch.
        if (football.transform.position.x < 0) {
            Sign = -1;
        }
         // Random float between 7 and 45% of the penalty area length; with a length of 40 the
         // offset is 7 to 18, negated when the ball is on negative x.
         position.x += Random.Range(7, GM.current.field.PenaltyAreaLength * 0.5f * 0.9f) * Sign;
        CoreGameManager.current.stopKinetic();
        keeper.setKeeperSideMoveAmountBool(false);
        keeper.transform.position = position;

        keeper.displayFootballAvatar();
        football.transform.position = keeper.footballAvatarPosition;

        // Turns the keeper at once to face the origin, the pitch center.
        keeper.TurnToAtOnce(Vector3.zero);

        yield return StartCoroutine(CoreGameManager.current.closeDisplaySplash(() => {
            if (CoreGameManager.current.isYellowCardNeedShow)
            {
                CoreGameManager.current.ShowChangeTeamBallerBoard();
            }
        }));

        keeper.useRootMotionBySkill = true;
        CoreGameManager.current.switchCameras.current.transform.LookAt(currentBaller.transform);
        keeper.animator.SetFloat("GoalKeeperKickAmount", 0.1f);
        keeper.isHeadIKEnabled = false;
        // Waits for the animator to reach the goal kick state before the formation moves and the
        // pinning timer start.
        while (!keeper.isEnterState("Keeper.GoalKick"))
        {
            yield return new WaitForEndOfFrame();
        }

        displayOriginFormation(keeper);

        float kickball = 0f;
        // Keeps the ball glued to the avatar spot for 1.4 s of game time while the kick animation
        // plays.
        while (kickball < 1.40f)
        {
            kickball += GM.current.deltaTime;
            football.transform.position = keeper.footballAvatarPosition;

            yield return new WaitForEndOfFrame();
        }

        keeper.hideFootballAvatar();

        // Waiting for a physics step before zeroing velocity lets the physics update see the
        // ball's last position first.
        yield return new WaitForFixedUpdate();

        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();

        yield return new WaitForSeconds(waittime);

        isKickWhenExecute = true;

        onBeforeRealExecute(currentBaller, null);

        Baller nextBaller = generateNextBaller(keeper);

        // Integer Random.Range excludes the maximum, so this picks 1 or 2 for one of two kick
        // sounds.
        int random = UnityEngine.Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1f;
        if (random == 1) {
            CMM.current.playSoundEffect ("Audio/_21KickBall1");
        } else {
            CMM.current.playSoundEffect ("Audio/_21KickBall2");
        }

        keeper.passBall(newPositonForBall_, nextBaller, PassType.GoalKick);
        // State returns to Normal only after passBall, so ready stays true for the whole kick.
        CoreGameManager.current.matchState = MatchState.Normal;
        resetSpeedUp(currentBaller, false);
        yield return new WaitForSeconds(0.88f);
        keeper.setBodyColliderEnabled(true);
        keeper.isHeadIKEnabled = true;
        keeper.useRootMotionBySkill = false;
        keeper.animator.SetFloat("GoalKeeperKickAmount", -1f);
    }

    protected Baller generateNextBaller(Baller currentBaller)
    {
        // Tries the keeper's passive skill first, before the receiver is chosen.
        currentBaller.tryInvokingPassiveSkill("GoalKeeperAttackKickAICondition");
        tempBallers1.Clear();
        Baller nextBaller;
        // Values 0 to 99 give ST 10%, B 40% and M 50%, matching the inline percentages.
        int random = UnityEngine.Random.RandomRange(0, 100);
        CardPostionMini cardPosition = CardPostionMini.M;

        if (random<10)//10
        {
            cardPosition = CardPostionMini.ST;
        }
        else if (random < 50)//40
        {
            cardPosition = CardPostionMini.B;
        }
        else//50
        {
            cardPosition = CardPostionMini.M;
        }

        // Starts at index 1, so the first team entry is never a candidate.
        for (int i = 1; i < currentBaller.team.ballers.Length; i++)
        {
            Baller nBaller = currentBaller.team.ballers[i];
            if (nBaller.positionType == cardPosition)
            {
                tempBallers1.Add(nBaller);
            }
        }

        if (tempBallers1.Count > 0)
        {
            Baller[] tempBallers = tempBallers1.ToArray();
            int index = CCMath.RandaomA_B(0, tempBallers.Length);
            nextBaller = tempBallers[index];
        }
        else
        {
            // Fallback: among M and B players within 50 units of the keeper, Last after the
            // ascending sort takes the highest holdGrade.
            nextBaller = currentBaller.team.ballers.Where((Baller a) => { return (a.positionType == CardPostionMini.M || a.positionType == CardPostionMini.B) && a.disBetweenTwoPoints(currentBaller.transform.position, a.transform.position)<50; }).OrderBy((Baller a) => { return a.gradeData.holdGrade; }).Last();
        }

        //判断对方的防守方式是否是前场逼抢,如果是的话选择离本方球门较远的球员开大脚.
        if (currentBaller.theOtherTeam.data.lineup.newTacticsDefendId == TacticsDefenseType.FrontCourt)
        {
            Vector3 teamMouthCenterOnGround = new Vector3(currentBaller.team.goalmouthCenterPoint.x, 0, currentBaller.team.goalmouthCenterPoint.z);
            float distanseKeeperFromCenter = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, teamMouthCenterOnGround);

            var PlayerNear = currentBaller.team.ballers.Where((Baller a) => {
                return (a.positionType != CardPostionMini.GK&& a.disBetweenTwoPoints(teamMouthCenterOnGround, a.transform.position) > distanseKeeperFromCenter && a.disBetweenTwoPoints(currentBaller.transform.position, a.transform.position)<50);
            }).OrderBy((Baller a) => {
                return a.disBetweenTwoPoints(teamMouthCenterOnGround,a.transform.position);
            })
            .ToArray();
            if (PlayerNear.Length>=2)
            {
                if (UnityEngine.Random.Range(0,100)<50)
                {
                    nextBaller = PlayerNear[PlayerNear.Length - 1];
                }
                else {
                    nextBaller = PlayerNear[PlayerNear.Length - 2];
                }
                
            }
            

        }

        // Stored for execute's passBall call.
        newPositonForBall_ = generateNewPositionForBall(currentBaller, nextBaller);
        return nextBaller;
    }

    protected Vector3 generateNewPositionForBall(Baller currentBaller, Baller nextBaller)
    {
        // The y part is zeroed below, so only the x and z of bodyHeight shift the point.
        Vector3 sizeHeight = nextBaller.bodyHeight + new Vector3(0, 0.5f * nextBaller.bodyHeight.y, 0);
        Vector3 newPositionForBall = nextBaller.transform.position + sizeHeight;

        Vector3 goal = currentBaller.theOtherTeam.goalmouthCenterPoint;
        goal.y = 0;
        newPositionForBall.y = 0;
        Vector3 releaseVector = (goal - newPositionForBall);
        // Pushes the landing point 2 to 6 units toward the opponent goal on the ground; a receiver
        // at z 10 with the goal straight ahead and a roll of 4 gives z 14.
        newPositionForBall += releaseVector.normalized * UnityEngine.Random.Range(2f, 6f);
        
        return newPositionForBall;
    }

    /// <summary>
    /// Enables speed-up for everyone; own team minus the keeper jog to formation at 70% of max
    /// speed, opponents except their keeper at 80%, all facing the ball.
    /// </summary>
    void displayOriginFormation(Baller exceptBaller = null)
    {
        for (int i = 0, m = exceptBaller.team.ballers.Length; i < m; i++)
        {
            Baller nBaller = exceptBaller.team.ballers[i];
            resetBallerSpeedUp(nBaller, true);

            if (nBaller != exceptBaller)
            {
                nBaller.ForwardTo(nBaller.formationPosition, nBaller.getMaxVelocity() * 0.7f, CoreGameManager.current.football.transform.position);
            }
        }

        for (int i = 0, m = exceptBaller.theOtherTeam.ballers.Length; i < m; i++)
        {
            Baller nBaller = exceptBaller.theOtherTeam.ballers[i];
            resetBallerSpeedUp(nBaller, true);

            if (nBaller.positionType != CardPostionMini.GK)
                nBaller.ForwardTo(nBaller.formationPosition, nBaller.getMaxVelocity() * 0.8f, CoreGameManager.current.football.transform.position);
        }
    }

    /// <summary>
    /// Sets the speed-up flag to one value for every baller on both teams.
    /// </summary>
    void resetSpeedUp(Baller curentBaller, bool speedUp)
    {
        for (int i = 0, m = curentBaller.team.ballers.Length; i < m; i++)
        {
            Baller nBaller = curentBaller.team.ballers[i];
            resetBallerSpeedUp(nBaller, speedUp);
        }

        for (int i = 0, m = curentBaller.theOtherTeam.ballers.Length; i < m; i++)
        {
            Baller nBaller = curentBaller.theOtherTeam.ballers[i];
            resetBallerSpeedUp(nBaller, speedUp);
        }
    }

    /// <summary>
    /// Ballers without a BallOnKeeperAI are skipped.
    /// </summary>
    void resetBallerSpeedUp(Baller baller, bool speedUp)
    {
        BallOnKeeperAI ballOnKnBallerAI = baller.findControllerAI<BallOnKeeperAI>();
        if (ballOnKnBallerAI != null)
        {
            ballOnKnBallerAI.isSpeedUp = speedUp;
        }
    }
}
