/*
 * Intro screen for guide 140. Start splits the guide's context at ';', types both parts into
 * memoText and memoText2 with a typing sound, hides them and fades rightBoard. It also sets second
 * to the sum of all its waits. Update adds up frame time, lowers the background music during the
 * first second, and closes the screen after second has passed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 新手引导开始
/// </summary>
public class GuideStep1_40 : GuideStep
{
	public GameObject leftBoard;
	public GameObject rightBoard;
	public Text memoText;
	public Text memoText2;
	float oldValue = 0f;
	float second = 6.3f;
	private GuideState[] guideStates_;

	protected override void Awake()
	{
		this.guideId = 140;
		base.Awake ();
		guideStates_ = CCEntityFactory.createBySource<GuideState>();
	}

	// Use this for initialization
	IEnumerator Start () 
	{		
		var state = guideStates_.FirstOrDefault (a => a.id == guideId);

		// The context needs at least one ';', otherwise contexts[1] does not exist.
		string[] contexts = state.context.Split (';');

		int  lengthTop = contexts [0].Length;
		int  lengthBottom = contexts [1].Length;

		int firstZero = 0;
		float factorTop = 0.15f;
		float factorBottom = 0.15f;
		float factorMiddler = 0.55f;
		float factorDelay = 0.4f;
		float factorFade = 2f;
		// For example, 12 and 6 characters give 1.8 + 0.9 + 0.55 + 0.4 + 2 = 5.65 seconds, the
		// point at which Update closes the screen.
		second = firstZero + lengthTop*factorTop + lengthBottom*factorBottom +factorMiddler + factorDelay + factorFade;

		for(int i=1;i<=lengthTop;i++)
		{
			memoText.text = contexts [0].Substring (0, i);
			CMM.current.playSoundEffectBackup3 ("Audio/typing");
			yield return new WaitForSeconds (factorTop);
		}

		for(int i=1;i<=lengthBottom;i++)
		{
			memoText2.text = contexts [1].Substring (0, i);
			CMM.current.playSoundEffectBackup3 ("Audio/typing");
			yield return new WaitForSeconds (factorBottom);
		}
		yield return new WaitForSeconds (factorMiddler);

		memoText.gameObject.SetActive (false);
		memoText2.gameObject.SetActive (false);
		rightBoard.transform.runAction (new CCSequence(new CCDelayTime(factorDelay),new CCFadeTo(0f,factorFade)));
	}

	protected override IEnumerator OnHandPosClick()
	{
		yield return new WaitForEndOfFrame ();
	}

	float countTime = 0f;

	void Update()
	{
		countTime += GM.current.deltaTime;
		if(countTime<1f)
		{
			// The volume moves from 1 toward 0 during the first second and is left at its last
			// value after that.
			CMM.current.backgroudMusic.volume = 1f-countTime;
		}

		if (countTime > second) {
			UIExtend.CCClose (transform, true);
		}
	}
}
