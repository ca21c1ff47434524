/*
 * Drives a loading screen. Start fills the UI from GM.current.loadingMemo and launches two
 * coroutines. One may show a random tip on a first visit. The other caches static tables in
 * frame-separated batches and runs extra loaders when the target is Logon. It then frees memory
 * and asks CMM.current to load the next scene. Meanwhile Update shows CMM.current.loadingProgress
 * on the bar every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour
{
	/// <summary>
	/// Scene references assigned in the Inspector; Start and Update use them without null checks.
	/// </summary>
	[SerializeField] protected CCLoadingBar		loadingBar_			= null;
	[SerializeField] protected Text				loadingText_		= null;
	[SerializeField] protected Image			avatarImage1_		= null;
	[SerializeField] protected Image			avatarImage2_		= null;
	[SerializeField] protected Image			countryImage_		= null;
	[SerializeField] protected Text				countryName_		= null;
	[SerializeField] protected Text				countryMemo_		= null;
	[SerializeField] protected Text				firstMemo_			= null;

	/// <summary>
	/// Pool of tip lines; IEFirst shows one of them at random.
	/// </summary>
	[SerializeField] protected string[]			firstText_;


	// Use this for initialization
	private void Start()
	{
		if (GM.current != null)
		{
			// The object pool is emptied before any loading begins.
			GM.current.objectPool.clear();
		}

		// StartCoroutine runs each coroutine up to its first yield before returning, so LoadNext's
		// object removal and flag setting happen before the UI assignments below.
		StartCoroutine(LoadNext());

		StartCoroutine(IEFirst());

		loadingText_.text			= GM.current.loadingMemo.memo;
		avatarImage1_.sprite		= CMM.current.ui.createSprite<LoadingMemo>(GM.current.loadingMemo.avatarId1);
		avatarImage2_.sprite		= CMM.current.ui.createSprite<LoadingMemo>(GM.current.loadingMemo.avatarId2);
		countryImage_.sprite		= CMM.current.ui.createSprite<LoadingMemo>(GM.current.loadingMemo.countryId);
		countryName_.text			= GM.current.loadingMemo.countryName;
		countryMemo_.text			= GM.current.loadingMemo.countryMemo;
	}

	private  IEnumerator IEFirst()
	{
		if (CMM.current.isFirstForGM && firstMemo_ != null)
		{
			// Random.Range with int arguments excludes the upper bound, so with 3 entries the
			// index is 0, 1 or 2.
			firstMemo_.text = firstText_[Random.Range(0, firstText_.Length)];
		}

		yield return new WaitForSeconds(0.8f);
	}

	private IEnumerator LoadNext()
	{
		// Any existing object with this name is removed at once by DestroyImmediate rather than at
		// the end of the frame as Destroy would do.
		var old = GameObject.Find("_PRIVORA_GM");
		if (old)
			DestroyImmediate(old);

		// Tables are cached only while GM.current.loadingTxt is false.
		if (!GM.current.loadingTxt)
		{
			// The flag is set before the first yield, so later passes through this coroutine skip
			// straight to the cleanup.
			GM.current.loadingTxt	= true;
			// Each WaitForEndOfFrame ends a batch, letting a frame render between batches so the
			// bar and text keep updating.
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<CardStepsAttribute>();
			CCEntityFactory.cacheTable<StepsLayer>();
			CCEntityFactory.cacheTable<CardStepsArmor>();
			CCEntityFactory.cacheTable<Armor>();
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<SignBaller>();
			CCEntityFactory.cacheTable<GuideState>();
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<NPCTeamGuide>();
			CCEntityFactory.cacheTable<NPCGuide>();
			CCEntityFactory.cacheTable<Coach>();
			CCEntityFactory.cacheTable<CardSkill>();
			CCEntityFactory.cacheTable<CardFetter>();
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<CardCountry>();
			CCEntityFactory.cacheTable<Formation>();
			CCEntityFactory.cacheTable<CardAttributeFactor>();
			CCEntityFactory.cacheTable<CardStar>();
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<CaptainSkill>();
			CCEntityFactory.cacheTable<AssistantJersey>();
			CCEntityFactory.cacheTable<AssistantJerseyProperty>();
			CCEntityFactory.cacheTable<AssistantJerseyFashion>();
			CCEntityFactory.cacheTable<AssistantJerseyPropertyFashion>();
			CCEntityFactory.cacheTable<BallerFactorData>();
			CCEntityFactory.cacheTable<AIItem>();
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<ClubTeamLogo>();
			CCEntityFactory.cacheTable<CardJersey>();
			CCEntityFactory.cacheTable<AppearanceCeremonyPos>();			
			CCEntityFactory.cacheTable<ActionCamInitialize>();
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<ActionCam>();
			CCEntityFactory.cacheTable<CardStarEvolution>();
			CCEntityFactory.cacheTable<ArmorFormula>();
			CCEntityFactory.cacheTable<ArmorDebris>();
			CCEntityFactory.cacheTable<Tactics>();
			CCEntityFactory.cacheTable<CardMatchProperty>();
			CCEntityFactory.cacheTable<DrawCard>();
			CCEntityFactory.cacheTable<DrawTeamShow>();
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<DefenseScope>();
			CCEntityFactory.cacheTable<AttackScope>();
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<Buff>();
			CCEntityFactory.cacheTable<CardFIFAAbility>();
			yield return new WaitForEndOfFrame();

			CCEntityFactory.cacheTable<BabyFace>();
			CCEntityFactory.cacheTable<Card>();
			yield return new WaitForEndOfFrame();

			// when initailize static data on Logon
			if (CMM.current.TargetSceneLevel == CMSceneLevel.Logon)
			{
				// Yielding on a started coroutine waits until it finishes, so these loaders run
				// one after another in this order.
				yield return StartCoroutine(CMM.current.loadKOFStatusCode());

				yield return StartCoroutine(CMM.current.loadPRIVORAStatusCode());
				yield return StartCoroutine(CMM.current.loadKOFActivitiesGoto());
				yield return StartCoroutine(CMM.current.loadKOFOpenState());
				yield return StartCoroutine(CMM.current.loadPRIVORAActivitiesGoto());
				yield return StartCoroutine(CMM.current.loadPRIVORAOpenState());
				yield return StartCoroutine(CMM.current.loadPushList());
				yield return StartCoroutine(CMM.current.loadPRIVORAPushList());
				yield return StartCoroutine(CMM.current.loadKOFServerList());
				yield return StartCoroutine(CMM.current.loadPRIVORAServerList());
				yield return StartCoroutine(CMM.current.loadAccountServerList());
			}
		}

		// Runs on every pass, whether or not the tables were cached this time.
		Resources.UnloadUnusedAssets();

		// Forces a collection of generation 0 only.
		System.GC.Collect(0, System.GCCollectionMode.Forced);
		yield return new WaitForEndOfFrame();

		// With RequireReceiver, Unity logs an error if no component on CMM.current's object has a
		// LoadNextSceneLevel method.
		CMM.current.SendMessage("LoadNextSceneLevel", SendMessageOptions.RequireReceiver);
	}

	// Update is called once per frame
	void Update()
	{
		// Passes the current progress with 100 as the second argument on every frame.
		loadingBar_.loadingSetValueMask(CMM.current.loadingProgress, 100.0f);
	}
}
