/*
 * Moves the football each frame from whichever source owns it: the ball animator or the kinetic
 * ball object, with the physics rigidbody used when neither applies. It also keeps the shot,
 * receiver and corner-kick flags on the core game manager in step with the ball's motion. In
 * FixedUpdate it ends skill effects and runs tryResetingBallPosition, which follows shots into the
 * goal net and detects the ball leaving the field. After a 0.5 s delay it reports the exit as out
 * at the side or out over the bottom line. It also snaps a ball that has escaped far past the
 * pitch back inside.
 */
using UnityEngine;

[RequireComponent(typeof(PRIVORAFootball))]
public class PRIVORAFootballController : MonoBehaviour
{
	/// <summary>
	/// NotFound means no pending exit; any other value starts the 0.5 s timer in
	/// tryResetingBallPosition, and Goal only blocks new exit detection until that timer clears it.
	/// </summary>
	enum OutState {
		NotFound,
		OutSide,
		OutBottom,
		Goal
	}
	PRIVORAFootball football;
	Vector3 pausedVelocity;
	Vector3 pausedAngularVelocity;	
	public GameObject animatorFootball;
	public GameObject kFootball;
	bool paused;

	void Start()
	{
		football = GetComponent<PRIVORAFootball>();	

		// A client in a match turns off gravity and this component, so neither Update nor
		// FixedUpdate runs; resetAI turns both back on.
		if ( DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient" ) // 进行对战的客户端
		{
			this.GetComponent<Rigidbody>().useGravity = false;
			this.enabled = false;
			return;
		}
	}
		
	/// <summary>
	/// The raycast hit recorded for the first net collider the shot was heading into; the ball is
	/// placed here if the shot then ends out over the bottom line.
	/// </summary>
	private Vector3 lastPosition_ = Vector3.zero;

	private Vector3 lastChangedNormal_ = Vector3.zero;

	private Vector3 lastHitPos_ = Vector3.zero;

	private Collider firstHitCollider_ = null;

	private float outElapsed_ = 0;

	[SerializeField]
	OutState outState = OutState.NotFound;

	public void resetAI(){
		GetComponent<Rigidbody>().useGravity = true;
		this.enabled = true;
	}

	// Update is called once per frame
	void Update () {
		// Shoot inputs are unlocked again whenever no shot is in flight.
		if(!PRIVORACoreGameManager.current.football.shootStarting){
			if (!PRIVORACoreGameManager.current.canPressShoot) {
				PRIVORACoreGameManager.current.canPressShoot = true;
			}
			if (!PRIVORACoreGameManager.current.canPressSkillShoot) {
				PRIVORACoreGameManager.current.canPressSkillShoot = true;
			}
		}
		if(PRIVORACoreGameManager.current.isCornerKick && !football.trajectory.enable){
			PRIVORACoreGameManager.current.isCornerKick = false;
		}
		// With the collider off the kinetic ball drives motion; when nobody chases it, the
		// intended receiver is dropped once the ball nearly stops (sqrMagnitude under 0.1, speed
		// under about 0.32) or its flight time has elapsed.
		if (PRIVORACoreGameManager.current.isUseKinetic () && PRIVORACoreGameManager.current.possessingBaller == null && PRIVORACoreGameManager.current.receivingBaller != null 
			&& PRIVORACoreGameManager.current.attackChasingBaller == null 
			&& PRIVORACoreGameManager.current.defenseChasingBaller == null
			&& football.GetComponent<Collider>().enabled == false) {
			if (PRIVORACoreGameManager.current.kFootball.still || PRIVORACoreGameManager.current.kFootball.velocity.sqrMagnitude < 0.1f) {
				PRIVORACoreGameManager.current.receivingBaller = null;
			} else {
				if (PRIVORACoreGameManager.current.flyDetal >= football.flyTime) {
					PRIVORACoreGameManager.current.receivingBaller = null;
				}	
			}
		}
		// When both sides are chasing, the receiver is only dropped once the kinetic ball reports
		// it is still.
		if (PRIVORACoreGameManager.current.isUseKinetic () && PRIVORACoreGameManager.current.possessingBaller == null && PRIVORACoreGameManager.current.receivingBaller != null 
			&& PRIVORACoreGameManager.current.attackChasingBaller != null
			&& PRIVORACoreGameManager.current.defenseChasingBaller != null
			&& football.GetComponent<Collider>().enabled == false) {
			if (PRIVORACoreGameManager.current.kFootball.still) {
				PRIVORACoreGameManager.current.receivingBaller = null;
			}
		}
		//超出边界 攻防者都没抢到球 同时球停下来了
		if (PRIVORACoreGameManager.current.isUseKinetic () && PRIVORACoreGameManager.current.possessingBaller == null && PRIVORACoreGameManager.current.receivingBaller == null 
			&& PRIVORACoreGameManager.current.attackChasingBaller == null 
			&& PRIVORACoreGameManager.current.defenseChasingBaller == null
			&& football.GetComponent<Collider>().enabled == false) {
			if (PRIVORACoreGameManager.current.kFootball.still || PRIVORACoreGameManager.current.kFootball.velocity.sqrMagnitude < 0.1f) {
				if(football.shootStarting == true){
					football.shootStarting = false;
				}
			}
		}

		if (PRIVORACoreGameManager.current.isUseFootBallAnimator) {
			if (animatorFootball != null) {
				// While an animation owns the ball, its pose is copied from the animated object
				// and any kinetic motion is halted so the two sources never fight.
				football.transform.position = animatorFootball.transform.position;
				football.transform.rotation = animatorFootball.transform.rotation;
			}

			if (PRIVORACoreGameManager.current.isUseKinetic ()) {
				PRIVORACoreGameManager.current.stopKinetic ();
			}
		} else {
			if (PRIVORACoreGameManager.current.isUseKinetic ()) {
				// flyDetal grows only while it is at most flyTime, so it can overshoot by at most
				// one frame's delta; the receiver checks above compare against it.
				if (PRIVORACoreGameManager.current.flyDetal <= football.flyTime) {
					PRIVORACoreGameManager.current.flyDetal += CMM.current.deltaTime;
				}
				if (kFootball != null) {
					football.transform.position = kFootball.transform.position;
					// Long-ball skill shots hide the mesh and skip copying rotation instead.
					if(football.isLongBallSkillAI){
						PRIVORACoreGameManager.current.closeMeshRenderer();
					}
					else{
						football.transform.rotation = kFootball.transform.rotation;
					}
				}
			}
		}
	}

	void FixedUpdate()
	{
		if (DFCGM.current.PRIVORAPlayerClub.pvpState != "" ) {
			if (DFCGM.current.PRIVORAPlayerClub.pvp_waitstate != "") {
				return;
			}
		}
			
		if (football.isFx == true) {
			// An effect ends only after its duration has passed and the ball is low (y at most
			// 0.2), so a ball still in the air keeps its effect.
			if (Time.time - football.lastFxTime > football.fxDuration  
				&& football.transform.position.y <= 0.2f) 
			{
				football.isFx = false;
				football.isLongBallSkillAI = false;
				PRIVORACoreGameManager.current.resumeMeshRenderer ();

				PRIVORACoreGameManager.current.hideBallAllFx ();
			}
		}
		tryResetingBallPosition();
	}

	private void setCollider(RaycastHit hitInfo) {
		// A positive product of the z values means the collider and the ball lie on the same side
		// of the centre line; only goal-net colliders count.
		if (hitInfo.collider.transform.position.z * football.transform.position.z > 0 && hitInfo.collider.gameObject.GetComponent<PRIVORAGoalmouthNetController>() != null) {
			//确认射门方位
			if (Vector3.Dot (Vector3.forward * Mathf.Sign (hitInfo.collider.transform.position.z),
					football.GetComponent<Rigidbody> ().velocity.normalized) > 0) {
				firstHitCollider_ = hitInfo.collider;
				lastHitPos_ = hitInfo.point;
			}
		}
	}

	void tryResetingBallPosition()
	{
		if(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.HalfTime)
			return;

		//落地球不计算进入场地
		if(football.flagOfLineBall){
			return;
		}
		// Exit handling runs only in Normal, LineHandBall and WaitingForRealState;
		// WaitingForRealState is included so a pending exit timer keeps running after detection
		// switches to it.
		if(!football.flagOfLineBall && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.LineHandBall 
			&& PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal
			&& PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.WaitingForRealState){
			return;
		}

		float squareMagnitude = PRIVORACoreGameManager.current.kFootball.velocity.sqrMagnitude;

		// 射门中 获得进球的射面
		if (football.shootStarting == true) {
			RaycastHit hitInfo;
			// Casts along the kinetic velocity each step: the first net hit is kept, and later
			// hits on the same collider refresh the stored point.
			if (Physics.Raycast (football.transform.position, PRIVORACoreGameManager.current.kFootball.velocity, out hitInfo)) {
				if (firstHitCollider_ == null)
				{
					setCollider(hitInfo);
				}
				else if (hitInfo.collider == firstHitCollider_)
				{
					lastHitPos_ = hitInfo.point;
				}
				else if(DFCGM.current.field.isOutBottom(football) && firstHitCollider_ != null)
				{
					if (football.shootStarting == true && outState == OutState.OutBottom) {
						CMM.current.playCommentary ("_30shot_miss" + UnityEngine.Random.Range (1, 3).ToString (), 1);
					}

					football.transform.position = lastHitPos_;
					firstHitCollider_ = null;
					if(football.shootStarting == true){
						football.shootStarting = false;
					}
				}
				else
				{
					setCollider(hitInfo);
				}
			}
		}
		else
		{
			// Outside a shot no net hit is kept, so the next shot starts fresh.
			firstHitCollider_ = null;
		}

		if(outState != OutState.NotFound)
		{
			outElapsed_ += Time.fixedDeltaTime;
			// The exit is reported only after more than 0.5 s of fixed steps; with a 0.02 s step
			// that takes about 26 steps.
			if(outElapsed_ > 0.5f)
			{
				if(outState == OutState.OutSide)
				{
					PRIVORACoreGameManager.current.outSide();
				}
				else if(outState == OutState.OutBottom)
				{
					if (football.shootStarting == true) {
						CMM.current.playCommentary ("_30shot_miss" + UnityEngine.Random.Range (1, 3).ToString (), 1);
					}
					PRIVORACoreGameManager.current.outBottom ();
				}
				// Resetting here also clears a Goal state, which falls through both branches
				// without reporting an exit.
				outElapsed_ = 0;
				outState = OutState.NotFound;
				firstHitCollider_ = null;
				if(football.shootStarting == true){
					football.shootStarting = false;
				}
			}
		}

		else if(outState == OutState.NotFound && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal && DFCGM.current.field.isOutSide(football) )
		{ 
			outState = OutState.OutSide;
			PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.WaitingForRealState;
		}
		else if(outState == OutState.NotFound && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal && DFCGM.current.field.isOutBottom(football) )
		{ 
			// Crossing the bottom line inside the goal is not an exit; otherwise the exit point is
			// saved in outVector3.
			if (!DFCGM.current.field.isGoal (football)) {
				outState = OutState.OutBottom;
				football.outVector3 = football.transform.position;
				PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.WaitingForRealState;
			}
		}
		else if(squareMagnitude < 4.0f && !football.shootStarting && base.transform.position.y > 1 
			&& squareMagnitude == 0 
			&& football.isNeedResetingBallPosition)
		{ 
			PRIVORACoreGameManager.current.stopKinetic ();
			football.setColliderEnabled(true);
		}
		// A physics-driven shot ends once the ball is falling or level and is at most 0.2 above
		// the ground.
		if (football.GetComponent<Collider>().enabled == true && !football.GetComponent<Rigidbody> ().isKinematic &&
			football.GetComponent<Rigidbody> ().useGravity &&
			football.shootStarting == true && 
			football.GetComponent<Rigidbody> ().velocity.y <= 0 && 
			football.transform.position.y <= 0.2f) {

			football.shootStarting = false;
		}
		if (football.transform.position.y < -1f) {
			// A ball that sank below -1 is lifted to 1.1 times its radius, just above the ground.
			football.transform.position = new Vector3 (football.transform.position.x, football.realRadius * 1.1f, football.transform.position.z);
		}

		// Beyond 0.7 times the field width the ball is pulled back; for example, with a width of
		// 100 the limit is 70, and a ball at x = 75 moves to x = 40.
		if (Mathf.Abs (football.transform.position.x) > DFCGM.current.field.Width * 0.7f) {
			PRIVORACoreGameManager.current.stopKinetic ();

			if (football.transform.position.x > 0) {
				football.transform.position = new Vector3 (40, football.realRadius * 1.1f, football.transform.position.z);
			} else {
				football.transform.position = new Vector3 (-40, football.realRadius * 1.1f, football.transform.position.z);
			}
			resetFootball ();
		}
		// The same clamp along z, at 63 either way, placing the ball at z = 63 or -63.
		if (Mathf.Abs (football.transform.position.z) > 63) {
			PRIVORACoreGameManager.current.stopKinetic ();

			if (football.transform.position.z > 0) {
				football.transform.position = new Vector3 (football.transform.position.x, football.realRadius * 1.1f, 63);
			} else {
				football.transform.position = new Vector3 (football.transform.position.x, football.realRadius * 1.1f, -63);
			}
			resetFootball ();
		}
	}
	/// <summary>
	/// Returns the ball to plain physics: the shot flag, trajectory and intended receiver are
	/// cleared and the collider is on again.
	/// </summary>
	private void resetFootball()
	{
		football.shootStarting = false;
		football.setColliderEnabled(true);
		football.trajectory.enable = false;
		PRIVORACoreGameManager.current.receivingBaller = null;
	}

	public void footballGoal(Vector3 goalPosition)
	{
		// Setting Goal first keeps the exit checks from also firing for this ball.
		outState = OutState.Goal;

		PRIVORACoreGameManager.current.goal (goalPosition);
	}
}
