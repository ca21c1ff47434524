/*
 * Runs a loading screen that clears leftover objects, fills data caches and then asks CMM to load
 * the next scene. Start launches LoadNext, which destroys three named objects, unloads unused
 * assets and caches a set of tables once, guarded by DFCGM.loadingTxt. On a Logon target it then
 * runs CMM's loaders one after another, and in every case it finishes by sending
 * LoadNextSceneLevel. Meanwhile Update mirrors CMM.loadingProgress on the slider and swaps the
 * memo text every two seconds, and Awake swaps the artwork when CMM reports debug state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORALoadingController : MonoBehaviour {

	[SerializeField]
	protected Text text_;

	[SerializeField]
	protected Slider loadingBar_;


	public Image sourceImg;
	public Image backgroundShenHe;
	public GameObject logoShenHe;

	private void Awake ()
	{
        //送审替换图
        if(CMM.current.getDebugState()){
        	sourceImg.gameObject.SetActive(false);
        	backgroundShenHe.gameObject.SetActive(true);
        	logoShenHe.SetActive(true);
        }
    }

	// Use this for initialization
	private void Start ()
	{
		StartCoroutine(LoadNext());
	}

	IEnumerator LoadNext()
	{
		changeText();
		
		// GameObject.Find only returns active objects, so an inactive object with one of these
		// names survives; DestroyImmediate removes the found ones now so the unload below can
		// release what only they used.
		GameObject go = GameObject.Find("_GM");
		if (go)
		{
			DestroyImmediate(go);
		}

		go = GameObject.Find("IMSDK.GtImSDK");
		if (go)
		{
			DestroyImmediate(go);
		}

		go = GameObject.Find("IMSDK.ImInterface");
		if (go)
		{
			DestroyImmediate(go);
		}
		Resources.UnloadUnusedAssets();
		// Forces a collection of generation 0 only, not a full collection.
		System.GC.Collect(0, System.GCCollectionMode.Forced);
		
		yield return new WaitForEndOfFrame();

		// The flag stays true after the first pass, so later loading screens skip the caching;
		// four tables are kept on DFCGM as arrays, the rest go through cacheTable.
		if(!DFCGM.current.loadingTxt)
		{
			DFCGM.current.loadingTxt = true;
			//预先缓存战术
			PRIVORAEntityFactory.cacheTable<PRIVORACardStepsAttribute>();
			PRIVORAEntityFactory.cacheTable<PRIVORABallerFactorData>();
			PRIVORAEntityFactory.cacheTable<PRIVORAAppearanceCeremonyPos>();
			PRIVORAEntityFactory.cacheTable<PRIVORACardSkill>();
			DFCGM.current.cacheTablePRIVORAFormation = PRIVORAEntityFactory.createBySource<PRIVORAFormation>();
			DFCGM.current.cacheTablePRIVORAAssistantJerseyFashion = PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>();
			DFCGM.current.cacheTablePRIVORAAssistantJerseyPropertyFashion = PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyPropertyFashion>();
			DFCGM.current.cacheTablePRIVORAFormationProperty = PRIVORAEntityFactory.createBySource<PRIVORAFormationProperty>();
			PRIVORAEntityFactory.cacheTable<PRIVORATactics>();
			PRIVORAEntityFactory.cacheTable<PRIVORACardMatchProperty>();
			PRIVORAEntityFactory.cacheTable<PRIVORADefenseScope>();
			PRIVORAEntityFactory.cacheTable<PRIVORAAttackScope>();
			PRIVORAEntityFactory.cacheTable<PRIVORACardFIFAAbility>();
			PRIVORAEntityFactory.cacheTable<PRIVORABuff>();
			PRIVORAEntityFactory.cacheTable<PRIVORACardStepsArmor>();
			PRIVORAEntityFactory.cacheTable<DFCAIItem>();
			PRIVORAEntityFactory.cacheTable<PRIVORACoreGameArmor>();
			PRIVORAEntityFactory.cacheTable<PRIVORACoreGameSkillBook>();
			PRIVORAEntityFactory.cacheTable<PRIVORACoreGameProp>();
			PRIVORAEntityFactory.cacheTable<PRIVORAStarCardProperty>();
			PRIVORAEntityFactory.cacheTable<PRIVORACardFetter>();
			PRIVORAEntityFactory.cacheTable<PRIVORAClubLevel>();
			PRIVORAEntityFactory.cacheTable<PRIVORACardFetterAttribute>();
		}

		if(CMM.current.TargetSceneLevel == CMSceneLevel.Logon)
		{

						// Each loader is awaited before the next starts, so the order here is the
						// order the data arrives.
						yield return StartCoroutine(CMM.current.loadKOFStatusCode());

						yield return StartCoroutine(CMM.current.loadPRIVORAStatusCode());
					
				
					// enterGoto is true only while loadKOFActivitiesGoto runs and is cleared
					// before the next loader; enterPRIVORAGoto follows the same pattern around
					// loadPRIVORAActivitiesGoto.
					DFCGM.current.enterGoto = true;
					yield return StartCoroutine(CMM.current.loadKOFActivitiesGoto());
					
					DFCGM.current.enterGoto = false;
					yield return StartCoroutine(CMM.current.loadKOFOpenState());
					
					DFCGM.current.enterPRIVORAGoto = true;
					yield return StartCoroutine(CMM.current.loadPRIVORAActivitiesGoto());
					
					DFCGM.current.enterPRIVORAGoto = false;
					yield return StartCoroutine(CMM.current.loadPRIVORAOpenState());
					yield return StartCoroutine(CMM.current.loadPushList());
					
					yield return StartCoroutine(CMM.current.loadPRIVORAPushList());
					
					yield return StartCoroutine(CMM.current.loadKOFServerList());
					
					yield return StartCoroutine(CMM.current.loadPRIVORAServerList());
					
					yield return StartCoroutine(CMM.current.loadAccountServerList());



		}
		else{
			yield return new WaitForEndOfFrame();
		}

		// Reached on both branches once all waits finish; SendMessage invokes LoadNextSceneLevel
		// on the components of CMM's GameObject.
		CMM.current.SendMessage("LoadNextSceneLevel");
		yield break;
	}

	private void Update ()
	{
		// Progress is on a 0 to 100 scale and the slider on 0 to 1, so 45 becomes 0.45.
		loadingBar_.value = CMM.current.loadingProgress / 100f;
		tempTime_ += Time.deltaTime;
		if(tempTime_ > totalTime){
			// Resetting to zero drops any overshoot, so each swap comes slightly more than two
			// seconds after the last.
			tempTime_ = 0f;
			changeText();
		}
	}
	float tempTime_ = 0f;
	float totalTime = 2f;
    private void changeText()
	{
		PRIVORALoadingMemo[] memos = PRIVORAEntityFactory.createBySource<PRIVORALoadingMemo>();
		
		// The int overload of Random.Range excludes its maximum, so the index runs from 0 to
		// Length minus 1.
		int i = UnityEngine.Random.Range(0, memos.Length);
		PRIVORALoadingMemo memo = memos[i];
		text_.text = memo.memo;
    }

}
