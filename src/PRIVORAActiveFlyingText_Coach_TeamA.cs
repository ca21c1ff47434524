/*
 * Plays a coach-skill popup that removes itself. loadData fills the coach head, the quality images
 * and a letter-spaced skill name. Start then runs two action sequences: the coach object scales
 * in, the light image is swapped for the skill name, and the whole popup is destroyed one second
 * later. Meanwhile Update steps lightImg through sprites at 0.02-second intervals. The skill name
 * text jumps to alpha 0 and scale 20, shrinks to scale 1 while fading in, then starts
 * playReadyAnimator, which slides cdFXimg to its mirrored x position.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PRIVORAActiveFlyingText_Coach_TeamA : MonoBehaviour
{
	public Image lightImg;
	public Sprite[] sprites;
	public Image coachImg;
	public Image qualityImg;
	public Image qualityTypeImg;
	public Text skillNameText;

	public Image skillNameImg;

	private PRIVORACoach coach_;

	public PRIVORACameraShake cCCameraShake;

	public GameObject cdFX;

	public Image cdFXimg;

	public GameObject skillNameBg;

	public GameObject coachObj;

	private int index;

	public void loadData(PRIVORACoach coach, string skillName)
	{
		this.coach_ = coach;
		int headImgId = DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(this.coach_);
		this.coachImg.sprite = CMM.current.ui.createSprite("CoachSkillHeadIcon/", headImgId);
		// The quality and quality-type images come from the same sprite folder, offset by 100; for
		// example, quality 3 uses ids 3 and 103.
		this.qualityImg.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)this.coach_.quality);
		this.qualityTypeImg.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)this.coach_.quality + 100);
		char[] chNameArr = skillName.ToCharArray();
		StringBuilder sb = new StringBuilder();
		// Each character is followed by a space, so "ABC" becomes "A B C " with a trailing space.
		foreach(char ch in chNameArr)
		{
			sb.Append(ch);
			sb.Append(' ');
		}
		this.skillNameText.text = sb.ToString();
	}

	/// <summary>
	/// Countdown to the next light frame; Update resets it to 0.02 seconds each time it drops below
	/// zero.
	/// </summary>
	private float detalTime = 0.02f;

	private bool isExeUpdate = true;

	private void Start()
	{
		// The coach starts at zero scale so that the back-out ease grows it in.
		this.coachObj.transform.localScale = Vector3.zero;
		this.coachObj.SetActive(true);
		CCDelayTime delayTime1 = new CCDelayTime(0.15f);
		CCCallFunc callFunc1 = new CCCallFunc(delegate
		{
		});
		// Scales the coach to 1 over 0.2 seconds with an overshoot ease.
		CCEaseBackOut coachBackOut = new CCEaseBackOut(new CCScaleTo(1f, 0.2f));
		CCCallFunc callFunc2 = new CCCallFunc(delegate
		{
			this.lightImg.gameObject.SetActive(false);
			this.skillNameImg.gameObject.SetActive(true);
			this.skillNameText.gameObject.SetActive(true);
		});
		CCDelayTime delayTime = new CCDelayTime(1f);
		// Timeline: 0.15 s delay, 0.2 s scale, 1 s delay, so the popup is destroyed about 1.35 s
		// after Start.
		CCCallFunc callFunc = new CCCallFunc(delegate
		{
			UnityEngine.Object.DestroyImmediate(this.gameObject);
		});
		CCSequence coachAnimator = new CCSequence(new CCFiniteTimeAction[]
		{
			delayTime1,
			callFunc1,
			coachBackOut,
			callFunc2,
			delayTime,
			callFunc
		});
		TransformExtend.runAction(this.coachObj.transform, coachAnimator);
		// Alpha 0 and scale 20 are applied with zero duration, then scale 1 and full alpha are
		// reached together over 0.25 seconds.
		CCFadeAllTo fadeAllTo1 = new CCFadeAllTo(0f, 0f);
		CCScaleTo fadeScaleTo1 = new CCScaleTo(20f, 0f);
		CCScaleTo fadeScaleTo2 = new CCScaleTo(1f, 0.25f);
		CCFadeAllTo fadeAllTo2 = new CCFadeAllTo(1f, 0.25f);
		CCSpawn spawnCCFade = new CCSpawn(new CCFiniteTimeAction[]
		{
			fadeAllTo2,
			fadeScaleTo2
		});
		CCCallFunc callFunc3 = new CCCallFunc(delegate
		{
			this.playReadyAnimator();
			this.skillNameImg.gameObject.SetActive(false);
			this.skillNameBg.SetActive(true);
		});
		CCSequence skillNameTextAnimator = new CCSequence(new CCFiniteTimeAction[]
		{
			fadeAllTo1,
			fadeScaleTo1,
			spawnCCFade,
			callFunc3
		});
		TransformExtend.runAction(this.skillNameText.transform, skillNameTextAnimator);
	}

	private void Update()
	{
		if(this.isExeUpdate)
		{
			this.detalTime -= CMM.current.deltaTime;
			if(this.detalTime < 0f)
			{
				this.detalTime = 0.02f;
				// The sprite at the current index is shown before the index is incremented, so
				// every sprite is shown once and Update stops after the last one.
				this.lightImg.sprite = this.sprites[this.index];
				this.index++;
				if(this.index >= this.sprites.Length)
				{
					this.isExeUpdate = false;
				}
			}
		}
	}

	private void playReadyAnimator()
	{
		this.cdFX.gameObject.SetActive(true);
		// Mirrors the local x, so an x of 150 becomes -150 over 0.6 seconds; y is kept and z is
		// set to 0.
		CCMoveTo endMove = new CCMoveTo(new Vector3(this.cdFXimg.transform.localPosition.x * -1f, this.cdFXimg.transform.localPosition.y, 0f), 0.6f);
		CCCallFunc endCall = new CCCallFunc(delegate
		{
			this.cdFX.gameObject.SetActive(false);
		});
		CCSequence sequence = new CCSequence(new CCFiniteTimeAction[]
		{
			endMove,
			endCall
		});
		TransformExtend.runAction(this.cdFXimg.transform, sequence);
	}

	public void closeNow()
	{
		// Removes the popup at once, the same step the coach sequence performs at its end.
		UnityEngine.Object.DestroyImmediate(this.gameObject);
	}
}
