/*
 * Drives the first-recharge reward button on the activity board. Each enable starts received,
 * which fetches the activity state and calls load to set the button caption and effects. click
 * then dispatches on the same state_ to a claimed notice, a claim request, or the recharge screen.
 * After a successful claim, getBtn_Click refreshes the red point, shows the reward and re-runs
 * onload, so the button reflects the new state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORAFirstRecharge648Board : MonoBehaviour
{
    [SerializeField] protected Button getBtn_;
    [SerializeField] protected GameObject fx_, shouzhiFx_;

    /// <summary>
    /// Taken from the button's child in Start; load writes to it, so load has to run after Start.
    /// </summary>
    private Text text_;
    private int step_;
    private PRIVORAActiveState state_;

    void Awake()
    {
    }

    void Start()
    {
        getBtn_.onClick.AddListener(click);
        text_ = getBtn_.GetComponentInChildren<Text>();
    }

    void OnEnable()
    {
        onload();
    }

    void load()
    {
        // complete shows the claimed caption with both effects off. getted shows the claim caption
        // with the glow on and the finger hint off. doing shows the recharge caption with both
        // effects on. Any other state leaves the button unchanged.
        if (state_ == PRIVORAActiveState.complete)
        {
            text_.text = DFCI.DFClocalize("已领取");
            if (shouzhiFx_ != null)
            {
                shouzhiFx_.SetActive(false);
            }
            if (fx_ != null)
            {
                fx_.SetActive(false);
            }
        }
        else if (state_ == PRIVORAActiveState.getted)
        {
            text_.text = DFCI.DFClocalize("领取");
            if (shouzhiFx_ != null)
            {
                shouzhiFx_.SetActive(false);
            }
            if (fx_ != null)
            {
                fx_.SetActive(true);
            }
        }
        else if (state_ == PRIVORAActiveState.doing)
        {
            text_.text = DFCI.DFClocalize("充值");
            if (shouzhiFx_ != null)
            {
                shouzhiFx_.SetActive(true);
            }
            if (fx_ != null)
            {
                fx_.SetActive(true);
            }
        }
    }

    void click()
    {
        if (state_ == PRIVORAActiveState.complete)
        {
            readyGetBtn_Click();
        }
        else if (state_ == PRIVORAActiveState.getted)
        {
            StartCoroutine(getBtn_Click());
        }
        else if (state_ == PRIVORAActiveState.doing)
        {
            rechargeBtn_Click();
        }
        // The sound plays after the dispatch for every state, including a state that matches no
        // branch.
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    void rechargeBtn_Click()
    {
        CMM.current.ui.show<PRIVORARechargeDiamondBoard>("Prefabs/UI/RechargeDiamond/").SetActiveFx();
        var activityBoard = UIDFCExtend.PRIVORAFindInParents<PRIVORAAllActivityBoard>(this);
        if (activityBoard != null)
        {
            // After opening the recharge screen, closes the surrounding activity board if one is
            // found among the parents.
            UIDFCExtend.PRIVORAClose(activityBoard.transform, true);
        }
    }

    void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已领取该奖励"), 1.5f);
    }

    IEnumerator getBtn_Click()
    {
        var wrapper = new DFCgetPaymentFirstAwards648Wrapper();
        wrapper.activityId = PRIVORAActiveType.FirstRecharge648;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityFirstRecharge648);
        var allActvityBoard = UIExtend.CCFindInParents<PRIVORAAllActivityBoard>(transform);
        if (allActvityBoard != null)
        {
            allActvityBoard.ShowRedPoint(false);
        }
        var alertBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        // Waits until the confirm board has loaded the reward string before hiding the glow and
        // reloading the state.
        yield return StartCoroutine(alertBoard.loadData(wrapper.itemGroupStr));

        fx_.SetActive(false);
        onload();
    }

    IEnumerator received()
    {
        var wrapper = new PRIVORAPaymentForFirs648tWrapper();
        wrapper.activityId = PRIVORAActiveType.FirstRecharge648;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        state_ = (PRIVORAActiveState)wrapper.state;
        if (state_ == PRIVORAActiveState.complete)
        {
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityFirstRecharge648);
        }
        load();
    }

    public void onload()
    {
        StartCoroutine(received());
    }
}
