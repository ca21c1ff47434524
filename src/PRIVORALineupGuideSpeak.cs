/*
 * Runs a guide speech panel with a countdown label and, when allowed, a 3D model of the worn
 * assistant jersey placed under role3D. loadData sets the remaining seconds and shows them.
 * CountDown then runs a coroutine that refreshes the label and decrements the shared counter once
 * a second. The hand button closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PRIVORALineupGuideSpeak : MonoBehaviour {

    [SerializeField]
    protected Transform role3D;
    [SerializeField]
    protected Text TimeText_;
    [SerializeField]
    protected Button handPosButton_;




    private PRIVORAAssistantJerseyFashion assistantJersey ;
    private int countDowntime;
    IEnumerator CountDownTime_ = null;

    protected void Awake()
    {
        handPosButton_.onClick.AddListener(click);
    }

    // Use this for initialization
    void Start () {
        if (!DFCGM.current.PRIVORAPlayerClub.CanLoadAssistantJerseyModel)
        {
            return;
        }

        assistantJersey = DFCGM.current.PRIVORAPlayerClub.GetWearAssistantJersey;
        if (assistantJersey == null) {
            return;
        }


        // The prefab path is built from the jersey's modelName. girlModel is used before the null check
        // below, so that check never protects SetParent.
        var prefab = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORADressingGirl/" + assistantJersey.modelName);
        var girlModel = GameObject.Instantiate(prefab);
        girlModel.transform.SetParent(role3D.transform, false);
        if (girlModel != null) {
            girlModel.GetComponent<DFCgirlClothChose>().changeCloth(assistantJersey, 0);
        }
    }


    /// <summary>
    /// Must run before CountDown; otherwise the counter is 0 and the countdown loop exits at once.
    /// </summary>
    public void loadData(int time)
    {
        countDowntime = time;
        TimeText_.text = PRIVORAMath.TimeSecondToMMSS(countDowntime);
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    public void CountDown()
    {
        // Stopping the previous coroutine means only one loop decrements countDowntime at a time.
        if (CountDownTime_ != null)
        {
            base.StopCoroutine(CountDownTime_);
        }

        CountDownTime_ = CountDownTime();
        base.StartCoroutine(CountDownTime_);
    }

    IEnumerator CountDownTime()
    {
        // The label is set before the decrement. For example, starting at 3, it shows 3, 2 and 1
        // over three seconds, and the loop ends with the counter at 0.
        while (countDowntime > 0)
        {

            TimeText_.text = PRIVORAMath.TimeSecondToMMSS(countDowntime);
            --countDowntime;
            yield return new WaitForSeconds(1);
        }
    }

    protected void click() {
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
