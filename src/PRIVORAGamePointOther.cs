/*
 * Shows team B's points as a number that follows the game state. Start waits for team B to have
 * nonzero points, caches them and finds the child Text and icon components; Update does nothing
 * until then. Each frame it advances a progress fill timer, syncs the number with a floating "+N"
 * on increases and a scale pulse, and toggles an extra effect from the first baller's
 * addPointSpeedPer. While a pulse action runs, syncing waits, so changes are picked up afterwards.
 * runPointAddFX separately flies an icon effect from a world position to the icon.
 */
using System.Collections;

using UnityEngine;

using UnityEngine.UI;

public class PRIVORAGamePointOther : MonoBehaviour {
	Text               text_;

	PRIVORAIconFX          iconFX_;

	PRIVORAGamePointIcon   icon_;

	int                cachePoints_;

	public PRIVORAGamePointIcon icon2_;

	bool               isUseSkill_;

	int                playNumber_;

	[SerializeField]
	Image progress_;

	[SerializeField]
	protected GameObject addFx_;

	[SerializeField]
	protected GameObject junlintianxiaFx_;

	bool notFirstLoad;

	IEnumerator floatingTextAnimation_;
	Vector3     resetPos_;
	float       pointTime_;
	int         tempPoint;
	/// <summary>
	/// Polls once per frame; while team B's points stay zero the loop keeps waiting and text_ stays
	/// null, so Update returns early.
	/// </summary>
	IEnumerator Start() {
		this.addFx_.gameObject.SetActive(false);

		while (PRIVORACoreGameManager.current.teamB == null || PRIVORACoreGameManager.current.teamB.data.points==0) {
			yield return new WaitForEndOfFrame();
		}

		cachePoints_ = PRIVORACoreGameManager.current.teamB.data.points;

		text_ = GetComponentInChildren<Text>();

		text_.text = cachePoints_.ToString();

		icon_ = GetComponentInChildren<PRIVORAGamePointIcon>();

		// icon2_ is the icon component on the first child of the found icon; getIconTran returns
		// its RectTransform and has none before this runs.
		icon2_= icon_.transform.GetChild(0).GetComponent<PRIVORAGamePointIcon>();

		iconFX_ = this.PRIVORAGetAnyComponent<PRIVORAIconFX>();

		iconFX_.gameObject.SetActive(false);

		isUseSkill_ = false;
	}

	//持续性自动增长
	void autoAddPointByTime() {
		// Runs only in the Normal match state. The fill is set before the timer advances, so it
		// shows last frame's value; the timer wraps by subtraction, e.g. period 3, timer 2.9,
		// scaled delta 0.2 gives 3.1, then 0.1.
		if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal) {
			return;
		}

		progress_.fillAmount = this.pointTime_ / DFCGM.current.configData.pointTime;

		pointTime_ += CMM.current.deltaTime * PRIVORACoreGameManager.current.animSpeedMultiplier;

		if (pointTime_ > DFCGM.current.configData.pointTime) {
			pointTime_ -= DFCGM.current.configData.pointTime;
		}
	}

	void Update() {
		if (text_ == null) {
			return;
		}

		autoAddPointByTime();

		updateValue(CMM.current.deltaTime);

		checkJunLinTianXia();
	}

	void checkJunLinTianXia() {
		// Reads only the first baller of team B; checking activeSelf avoids calling SetActive
		// again when the state already matches.
		if (PRIVORACoreGameManager.current.teamB != null && PRIVORACoreGameManager.current.teamB.ballers[0].data.addPointSpeedPer > 0) {
			if (this.junlintianxiaFx_ != null && this.junlintianxiaFx_.gameObject.activeSelf == false) {
				this.junlintianxiaFx_.gameObject.SetActive(true);
			}
		} else {
            if (this.junlintianxiaFx_ != null && this.junlintianxiaFx_.gameObject.activeSelf == true) {
                this.junlintianxiaFx_.gameObject.SetActive(false);
            }
		}
	}

	void updateValue(float deltaTime) {
		// While the scale pulse from an earlier change still runs, the new points wait for a later
		// frame.
		if(TransformExtend.numberOfRunningActions(this.transform)>0) {
			return;
		}
		
		// In the "runasclient" pvp state the displayed number is never updated here.
		if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient") {
			if (PRIVORACoreGameManager.current.teamB.data.points == cachePoints_) {
				return;
			}

			if (PRIVORACoreGameManager.current.teamB.data.points > cachePoints_) {
				this.tempPoint     = (PRIVORACoreGameManager.current.teamB.data.points - cachePoints_);
				cachePoints_       = PRIVORACoreGameManager.current.teamB.data.points;

				if (this.floatingTextAnimation_ != null) {
					this.StopCoroutine(this.floatingTextAnimation_);
				}

				this.floatingTextAnimation_ = this.floatingTextAnimation(this.tempPoint, "+");

				this.StartCoroutine(this.floatingTextAnimation_);
			}

			//扣分恢复显示，没有特效
			else if (PRIVORACoreGameManager.current.teamB.data.points < cachePoints_) {
				this.cachePoints_= PRIVORACoreGameManager.current.teamB.data.points;
			}
		} else {
			return;
		}

		text_.text = this.cachePoints_.ToString();

		// A skill use with plays left gets the larger pulse and spends one play; in auto-play this
		// branch does nothing, leaving playNumber_ unchanged.
		if (this.isUseSkill_ && this.playNumber_ > 0) {
			if(PRIVORACoreGameManager.current.playMode != PRIVORAPlayMode.PRIVORAAutoPlay) {
				this.playNumber_ -= 1;

				// Deactivating then activating restarts the effect; the first change after Start
				// leaves it hidden, as Start switched it off.
				if (this.notFirstLoad) {
					this.addFx_.gameObject.SetActive(false);

					this.addFx_.gameObject.SetActive(true);
				}

				this.notFirstLoad = true;

                TransformExtend.runActions(this.transform, new CCScaleTo(1.5f, 0.1f), new CCScaleTo(1f, 0.05f));

				return;
			}
		} else {
			if(PRIVORACoreGameManager.current.playMode != PRIVORAPlayMode.PRIVORAAutoPlay) {
				
				if (this.isUseSkill_) {
					this.isUseSkill_ = false;
				}

				if (this.notFirstLoad) {
					this.addFx_.gameObject.SetActive(false);

					this.addFx_.gameObject.SetActive(true);
				}

				this.notFirstLoad = true;

				TransformExtend.runActions(this.transform, new CCScaleTo(1.1f, 0.1f), new CCScaleTo(1f, 0.05f));
			}
		}
	}

	public IEnumerator floatingTextAnimation(int amount,string operators="-",float waitTime=0.5f){
		// The root transform and the number effect are created once and reused; each call moves
		// the effect 40 units above, sets its text and stops its previous actions before running
		// again.
		if (this.rootTrans_ == null) {
			this.rootTrans_ = transform.GetComponent<RectTransform>();
		}
		
		string str = operators + amount.ToString();
		
		if (this.numberFX_ == null) {
			this.numberFX_ = CMM.current.ui.show<PRIVORANumberFlyFX>("Prefabs/UI/CoreGame/", this.rootTrans_);
		}
		
		this.numberFX_.transform.SetParent(this.rootTrans_, false);
		this.numberFX_.transform.localPosition = new Vector3(0f,40f, 0f);
		this.numberFX_.gameObject.SetActive(true);

		this.numberFX_.text = str;
		
		this.numberFX_.transform.stopAllAction();
		this.numberFX_.runAction();

		yield return new WaitForEndOfFrame();
	}
	
	private PRIVORANumberFlyFX numberFX_;

	public void runPointAddFX(Vector3 fromWorldPos, int pointChangedCount, float flyIngDurtion) {
		this.StartCoroutine(this.realRunPointAddFX(fromWorldPos, pointChangedCount, flyIngDurtion));
	}

	IEnumerator realRunPointAddFX(Vector3 fromWorldPos, int pointChangedCount, float flyIngDurtion) {
		// Converts the world position to canvas space and then to a world position for the
		// effect's rect, moves it to the icon's anchored position, and hides it once the flight
		// time passes.
		this.iconFX_.gameObject.SetActive(true);

		Vector3 scene = PRIVORACoreGameManager.current.convertToCanvasPosition(fromWorldPos);

		scene = CMM.current.ui.getWoldPosFromScreen(scene, this.iconFX_.rectTrans);

		Vector3 toPos = this.icon_.rectTrans.anchoredPosition;

		this.iconFX_.rectTrans.position = scene;

		CCMoveTo moveTo = new CCMoveTo(toPos, flyIngDurtion);

		this.iconFX_.transform.runAction(moveTo);

		yield return new WaitForSeconds(flyIngDurtion);

		this.iconFX_.gameObject.SetActive(false);
	}

	Transform rootTrans_;

	public RectTransform getIconTran() {
		return this.icon2_.rectTrans;
	}

	public void setIsUseSkill(bool value) {
		this.isUseSkill_ = value;
	}

	public void setPlayNumber(int value) {
		this.playNumber_ = value;
	}

	bool b_isResetPos;
	/// <summary>
	/// Only the first call resets the scale to one; later calls change nothing.
	/// </summary>
	public void setResetPos() {
		if (!this.b_isResetPos) {
			transform.localScale = new Vector3(1, 1, 1);
			b_isResetPos = true;
		}
	}

	public void OnShow() {
		transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Hiding by scale keeps the object active, so Update keeps tracking points while closed.
	/// </summary>
	public void OnClose() {
		transform.localScale = Vector3.zero;
	}
}
