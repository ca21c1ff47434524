/*
 * Plays canned ball animations on an Animator so that a ball object follows scripted moves around
 * a baller. Each play path first stops the kinetic simulation on the core game manager. It then
 * resets the Animator to "Default" and finally raises the shared isUseFootBallAnimator flag, which
 * marks that an animation owns the ball until a reset clears it. Most moves copy the baller's
 * world pose once. Dribbling instead parents the ball to the baller so it keeps following them,
 * and stopDaiQiuAnimator must be called to detach it again.
 */
using UnityEngine;

public class PRIVORAFootBallAnimatorController : MonoBehaviour {
	public Animator animotor_;
	/// <summary>
	/// Parallel to statesTime: the entry at each index must have a duration at the same index, or
	/// playDaiQiu's lookup goes out of range.
	/// </summary>
	private string[] states = {"Dribbling5"};
	private float[] statesTime = {2};
	/// <summary>
	/// Clears the ownership flag, then plays "Default" with Update(0) so the pose snaps back in
	/// this frame rather than on the next Animator tick.
	/// </summary>
	void resetBall(){
		if (PRIVORACoreGameManager.current.isUseFootBallAnimator) {
			PRIVORACoreGameManager.current.isUseFootBallAnimator = false;
		}
		animotor_.Play ("Default");
		animotor_.Update (0);
	}

	public void stopAnimator(){
		resetBall ();
	}

	/// <summary>
	/// Order matters: the flag is cleared by resetBall and only raised again after the ball has
	/// been moved onto the baller's position and rotation.
	/// </summary>
	void playAnimator(PRIVORABaller pBaller, string stateName){
		PRIVORACoreGameManager.current.stopKinetic ();
		resetBall ();
		this.transform.position = pBaller.transform.position;
		this.transform.rotation = pBaller.transform.rotation;
		PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
		animotor_.Play (stateName);
		// Update(0) evaluates the new state at once, so the first frame already shows the start of
		// the move instead of the previous pose.
		animotor_.Update (0);
	}

	public void playDaiQiu(PRIVORABaller pBaller,out float dribblingTimeLimit){
		// The int overload of Random.Range excludes the maximum, so the index is 0..Length-1; with
		// one entry it is always 0, giving "Dribbling5" and a limit of 2.
		int index = UnityEngine.Random.Range (0, states.Length);
		dribblingTimeLimit = statesTime [index];
		playDaiQiuAnimator (pBaller, states[index]);
	}

	public void playDaiQiu(PRIVORABaller pBaller){
		int index = UnityEngine.Random.Range (0, states.Length);
		playDaiQiuAnimator (pBaller, states[index]);
	}

	void playDaiQiuAnimator(PRIVORABaller pBaller, string stateName){
		PRIVORACoreGameManager.current.stopKinetic ();
		resetBall ();
		// Parenting makes the ball follow the baller on later frames; the local offset (0,0,0.6)
		// places it 0.6 units ahead along the baller's forward axis.
		this.transform.SetParent (pBaller.transform);
		this.transform.localPosition = new Vector3 (0, 0, 0.6f);
		this.transform.localRotation = Quaternion.identity;
		PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
		animotor_.Play (stateName);
		animotor_.Update (0);
	}

	public void stopDaiQiuAnimator(){
		// Moves the ball back under the football's parent; setting localPosition after position
		// leaves it at that parent's origin.
		this.transform.SetParent (PRIVORACoreGameManager.current.football.transform.parent);
		this.transform.position = new Vector3(0,0,0);
		this.transform.localPosition = new Vector3(0,0,0);
		resetBall ();
	}

	public void playBallCow(PRIVORABaller pBaller){
		playAnimator (pBaller, "SkillCow");
	}

	public void playForwardBall(PRIVORABaller pBaller){
		playAnimator (pBaller, "ForwardBall");
	}
	public void playBackBall(PRIVORABaller pBaller){
		playAnimator (pBaller, "BackBall");
	}		
	public void playFaceToFaceNewR(PRIVORABaller pBaller){
		playAnimator (pBaller, "FaceToFaceNewR");
	}
	public void playFaceToFaceNewL(PRIVORABaller pBaller){
		playAnimator (pBaller, "FaceToFaceNewL");
	}
	public void playFlickBallR(PRIVORABaller pBaller){
		playAnimator (pBaller, "FlickBallR");
	}
	public void playFlickBallL(PRIVORABaller pBaller){
		playAnimator (pBaller, "FlickBallL");
	}
	public void playCaiDanChe(PRIVORABaller pBaller){
		playAnimator (pBaller, "SkillCaiDanChe");
	}
	public void playKing(PRIVORABaller pBaller){
		playAnimator (pBaller, "SkillKing");
	}

	public void playMaSaiHuiXuan(PRIVORABaller pBaller){
		playAnimator (pBaller, "SkillMaSaiHuiXuan");
	}
	public void playCaiHongGuoRen(PRIVORABaller pBaller){
		playAnimator (pBaller, "SkillCaiHongGuoRen");
	}
	public void playMoHuanSangBa(PRIVORABaller pBaller){
		playAnimator (pBaller, "SkillMoHuanSangBa");
	}
	public void playKeeperFootKickOff(PRIVORABaller pBaller){
		playAnimator (pBaller, "KeeperFootKickOff");
	}

	public void playStateName(PRIVORABaller pBaller, string stateName){
		playAnimator (pBaller, stateName);
	}
}
