/*
 * Fetches the level-up award activity from the server each time the object is enabled. It shows
 * the date range unless endTimeType is 1 and hands the step list to a DFCUIWarpContent. That
 * component calls onInitializeItem to fill each row's PRIVORALevelUpAwardItem by index. The rule
 * button opens a rules board for this activity.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALevelUpAwardBoard : MonoBehaviour
{
    [SerializeField]
    protected RectTransform content_;

    [SerializeField]
    protected Button ruleBtn_;

    [SerializeField]
    protected Text monoText_;

    [SerializeField]
    protected Scrollbar bar_;

    private DFCUIWarpContent warpContent;

    private PRIVORAAsyncActivities[] steps_;

    private void Start()
    {
        ruleBtn_.onClick.AddListener(ruleClick);
    }

    private void OnEnable()
    {
        onload();
    }

    public void onload()
    {
        StartCoroutine(received());
    }

    private System.Collections.IEnumerator received()
    {
        PRIVORALevelUpForAccumulatedWrapper wrap = new PRIVORALevelUpForAccumulatedWrapper();
        // This fixed activity id is the same one PRIVORALevelUpAwardItem sends when claiming.
        wrap.activityId = 6;
        yield return StartCoroutine(wrap.sync());
        if (!wrap.hasServerError)
        {
            wrap.syncToMemory();
            // When endTimeType is 1 the date text is hidden; it is not re-shown in this method.
            if (wrap.endTimeType == 1)
            {
                monoText_.gameObject.SetActive(value: false);
            }
            else
            {
                monoText_.text = string.Format("{0} 至 {1}", wrap.startTime, wrap.endTime);
            }
            content_.PRIVORARemoveAllChildren();
            bar_.value = 1f;
            steps_ = wrap.steps;
            warpContent = base.gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
            // The callback is assigned before Init so that the rows Init creates already receive
            // data; i indexes steps_.
            warpContent.onInitializeItem = onInitializeItem;
            warpContent.Init(steps_.Length);
        }
    }

    private void onInitializeItem(GameObject go, int i)
    {
        go.transform.GetComponent<PRIVORALevelUpAwardItem>().loadData(steps_[i]);
    }

    private void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORARuleBoard privoRaRuleBoard = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        privoRaRuleBoard.load(PRIVORARuleType.LevelUpAward);
        privoRaRuleBoard.setTitleText(DFCI.DFClocalize("活动说明"));
    }
}
