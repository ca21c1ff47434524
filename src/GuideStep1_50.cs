/*
 * Opening screen registered as guide 1. Awake hides three labels and wires the optional skip
 * button. Start animates the year label's fade sequence, and Update hands over to GuideStep1_21
 * after 7.1 seconds. Skipping instead marks a fixed list of guide ids done on the server, stores
 * the result locally, resets the time scale and loads the Community scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;

public class GuideStep1_50 : GuideStep

{
	public GameObject year;
	public GameObject VS;
	public GameObject adress;
	private float second = 7.1f;

	[SerializeField]
	protected Button skipButton_;

	protected override void Awake()
	{
		// The labels start fully transparent, and guideId is set before base.Awake runs.
		this.year.GetComponent<CanvasRenderer>().SetAlpha(0f);
		this.VS.GetComponent<CanvasRenderer>().SetAlpha(0f);
		this.adress.GetComponent<CanvasRenderer>().SetAlpha(0f);
		this.guideId = 1;
		base.Awake ();
		if (this.skipButton_ != null) {
			this.skipButton_.onClick.AddListener (skipClick);
		}
	}


	protected void skipClick() {
		StartCoroutine (onSkipClick ());
	}

	protected IEnumerator onSkipClick()
	{
		GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper ();
		// Every id in this list is recorded on the server in a single request, so one skip passes
		// all of these guide steps.
		guideWrapper.guideIds = "1,21,22,71,72,73,88,102,103,104,105,106,107,108,109,110,111,112,113,114,115,116,117,118,119,120,121,122,123";
		yield return StartCoroutine (guideWrapper.sync ());

		// On a server error nothing is stored and the scene does not change, so the player can
		// press skip again.
		if (guideWrapper.hasServerError) {
			yield break;
		}
		guideWrapper.syncToMemory ();

		CoreGameManager.current.resetTimeScale ();

		CMM.current.LoadSceneLevel (CMSceneLevel.Community);
		yield return new WaitForEndOfFrame ();
	}



	// Use this for initialization
	IEnumerator Start () 
	{
		this.year.transform.runActions(new CCFiniteTimeAction[]
			{
				new CCSequence(new CCDelayTime(4f),
					new CCFadeTo(1,1),new CCDelayTime(1f),
					new CCFadeTo(0f,1)
				)
			});
		
		yield return new WaitForEndOfFrame ();
	}

	protected override IEnumerator OnHandPosClick()
	{
		yield return new WaitForEndOfFrame ();
	}

	float countTime = 0f;

	void Update()
	{
		countTime += GM.current.deltaTime;
		if (countTime > second) {
			CMM.current.ui.show<GuideStep1_21>();
			// Deactivating the object stops Update, so GuideStep1_21 is shown only once.
			this.transform.gameObject.SetActive (false);
		}
	}
}
