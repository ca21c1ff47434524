/*
 * Drives a separate Animator that plays ball-control moves for a player, while FootballController
 * copies the animated ball pose onto the match ball. Each play call stops the kinetic ball, resets
 * the animator to its Default state, places this object at the player, raises CoreGameManager's
 * isUseFootBallAnimator flag and then starts the named state. The dribbling variant parents this
 * object to the player instead, and stopDaiQiuAnimator must undo that parenting.
 */
using UnityEngine;

public class FootBallAnimatorController : MonoBehaviour
{
    /// <summary>
    /// Parallel to statesTime: entry i is an Animator state name and statesTime[i] is the time
    /// limit returned for it, so both arrays need the same length.
    /// </summary>
    string[] states = new string[] { "Dribbling5" };
    float[] statesTime = new float[] { 2f};
    public Animator animotor_;

    /// <summary>
    /// Clears the animator flag and snaps to Default. Update(0) evaluates the new state at once, so
    /// the pose applies this frame and does not wait for the next animator tick.
    /// </summary>
    void resetBall()
    {                
        if (CoreGameManager.current.isUseFootBallAnimator)
        {
            CoreGameManager.current.isUseFootBallAnimator = false;
        }
        animotor_.Play("Default");
        animotor_.Update(0);
    }

    /// <summary>
    /// The controller of the match ball, which copies this animator's ball pose.
    /// </summary>
    public FootballController footballController
    {
        get { return CoreGameManager.current.football.GetComponent<FootballController>(); }
    }

    public void stopAnimator()
    {
        // Leaves the parent unchanged, so a parented dribble needs stopDaiQiuAnimator instead.
        resetBall();
    }

    void playAnimator(Baller pBaller, string stateName)
    {
        CoreGameManager.current.stopKinetic();
        resetBall();
        // Copies the player's world pose once without parenting, so the move plays from where the
        // player stood when it started.
        transform.position = pBaller.transform.position;
        transform.rotation = pBaller.transform.rotation;
        // While this is true, FootballController.Update copies its animatorFootball pose onto the
        // football and returns before the kinetic copy.
        CoreGameManager.current.isUseFootBallAnimator = true;
        animotor_.Play(stateName);
        animotor_.Update(0);
    }

    void playDaiQiuAnimator(Baller pBaller, string stateName)
    {        
        CoreGameManager.current.stopKinetic();
        resetBall();
        // The parent and the local offset of 0.6 along the player's forward axis keep the dribbled
        // ball in front of the player as it moves and turns.
        transform.SetParent(pBaller.transform);
        transform.localPosition = new Vector3(0, 0, 0.6f);
        transform.localRotation = Quaternion.identity;
        CoreGameManager.current.isUseFootBallAnimator = true;
        animotor_.Play(stateName);
        animotor_.Update(0);
    }

    public void stopDaiQiuAnimator()
    {
        // Puts this object back under the football's parent at that parent's origin. The
        // localPosition assignment is the one that holds.
        transform.SetParent(CoreGameManager.current.football.transform.parent);
        transform.position = new Vector3(0, 0, 0);
        transform.localPosition = new Vector3(0, 0, 0);
        resetBall();
    }

    public void playBallCow(Baller pBaller)
    {
        playAnimator(pBaller, "SkillCow");
    }

    public void playForwardBall(Baller pBaller)
    {
        playAnimator(pBaller, "ForwardBall");
    }

    public void playBackBall(Baller pBaller)
    {
        playAnimator(pBaller, "BackBall");
    }

    public void playFaceToFaceNewR(Baller pBaller)
    {
        playAnimator(pBaller, "FaceToFaceNewR");
    }

    public void playFaceToFaceNewL(Baller pBaller)
    {
        playAnimator(pBaller, "FaceToFaceNewL");
    }

    public void playFlickBallR(Baller pBaller)
    {
        playAnimator(pBaller, "FlickBallR");
    }

    public void playFlickBallL(Baller pBaller)
    {
        playAnimator(pBaller, "FlickBallL");
    }

    public void playCaiDanChe(Baller pBaller)
    {
        playAnimator(pBaller, "SkillCaiDanChe");
    }

    public void playKing(Baller pBaller)
    {
        playAnimator(pBaller, "SkillKing");
    }

    public void playMaSaiHuiXuan(Baller pBaller)
    {
        playAnimator(pBaller, "SkillMaSaiHuiXuan");
    }

    public void playCaiHongGuoRen(Baller pBaller)
    {
        playAnimator(pBaller, "SkillCaiHongGuoRen");
    }

    public void playMoHuanSangBa(Baller pBaller)
    {
        playAnimator(pBaller, "SkillMoHuanSangBa");
    }

    public void playKeeperFootKickOff(Baller pBaller)
    {
        playAnimator(pBaller, "KeeperFootKickOff");
    }

    public void playStateName(Baller pBaller, string stateName)
    {
        playAnimator(pBaller, stateName);
    }

    public void playDaiQiu(Baller pBaller, out float dribblingTimeLimit)
    {
        // Random.Range with int bounds excludes the upper bound. With the single entry here the
        // index is 0 and dribblingTimeLimit becomes 2.
        int stateIndex = UnityEngine.Random.Range(0, states.Length);
        dribblingTimeLimit = statesTime[stateIndex];
        playDaiQiuAnimator(pBaller, states[stateIndex]);
    }

    public void playDaiQiu(Baller pBaller)
    {
        int stateIndex = UnityEngine.Random.Range(0, states.Length);
        playDaiQiuAnimator(pBaller, states[stateIndex]);
    }
}
