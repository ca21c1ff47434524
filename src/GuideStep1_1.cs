/*
 * Opening sequence for guide 88: it fades three captions in and out on fixed delays and hides
 * itself after 8.3 seconds of GM time. An optional skip button marks a fixed list of guide ids as
 * done on the server. If that succeeds, it copies them into memory, resets the time scale and
 * loads the Community scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;

public class GuideStep1_1 : GuideStep
{

    public GameObject year;
    public GameObject VS;
    public GameObject adress;
    [UnityEngine.SerializeField]
    protected Button skipButton_;


    protected override void Awake()
    {
        // Captions start fully transparent, so the fades in Start begin from invisible.
        year.GetComponent<CanvasRenderer>().SetAlpha(0);
        VS.GetComponent<CanvasRenderer>().SetAlpha(0);
        adress.GetComponent<CanvasRenderer>().SetAlpha(0);
        guideId = 88;
        base.Awake();
        if (skipButton_ != null)
        {
            skipButton_.onClick.AddListener(skipClick);
        }
    }

    protected void skipClick()
    {
        StartCoroutine(onSkipClick());
    }

    protected IEnumerator onSkipClick()
    {
        GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper();
        guideWrapper.guideIds = "1,21,22,71,72,73,88,102,103,104,105,106,107,108,109,110,111,112,113,114,115,116,117,118,119,120,121,122,123";

        yield return StartCoroutine(guideWrapper.sync());

        // On a server error the coroutine stops here and the player stays in this scene.
        if (guideWrapper.hasServerError)
        {
            yield break;
        }
        guideWrapper.syncToMemory();
        CoreGameManager.current.resetTimeScale();
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        yield return new WaitForEndOfFrame();
    }

    IEnumerator Start()
    {
        // year fades in at 0.5 s and fades out after a one-second hold; VS and adress do the same
        // starting at 4 s.
        year.transform.runActions(new CCSequence(new CCDelayTime(0.5f), new CCFadeTo(1, 1), new CCDelayTime(1), new CCFadeTo(0, 1)));
        VS.transform.runActions(new CCSequence(new CCDelayTime(4), new CCFadeTo(1, 1), new CCDelayTime(1), new CCFadeTo(0, 1)));
        adress.transform.runActions(new CCSequence(new CCDelayTime(4), new CCFadeTo(1, 1), new CCDelayTime(1), new CCFadeTo(0, 1)));
        yield return new WaitForEndOfFrame();
    }

    protected override IEnumerator OnHandPosClick()
    {
        yield return new WaitForEndOfFrame();
    }

    float second = 8.3f;

    private float countTime;
    void Update()
    {
        // Counts GM.current.deltaTime rather than Time.deltaTime, so the 8.3-second limit follows
        // that clock.
        countTime += GM.current.deltaTime;
        if (countTime > second)
        {
            transform.gameObject.SetActive(false);
        }
    }
}
