/*
 * One day's reward slot on the seven-day task panel. Setting state switches the slot's visuals
 * between untriggered, collectable and collected. tryGetAward claims the reward from the server
 * only in the collectable state. After the claim it shows a confirm board with the item group and
 * closes the parent PRIVORATaskBoard. isClicked blocks a second claim while one is still waiting
 * for the server.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class PRIVORATask7DayAwardItem : MonoBehaviour
{
    [SerializeField]
    private GameObject notGot_, fx_, gotText_;
    [SerializeField]
    public Image img_;
    [SerializeField]
    public Image qualityImg_;
    [SerializeField]
    public Image debrisImg_ ;
    [SerializeField]
    private Text starText_;
    [SerializeField]
    public Text gotCardText_;

    private int leagueId_;
    private int fullStarType_;
    private int count_;
    private bool isClicked;


    /// <summary>
    /// The text is only rewritten when the count changes; count_ starts at 0, so setCount(0) on a
    /// new slot leaves the label unchanged.
    /// </summary>
    public void setCount(int count)
    {
        if (count_ != count)
        {
            count_ = count;
            starText_.text = count.ToString();
        }
    }


    public void tryGetAward(PRIVORAItemGroup itemGroup, int teskId)
    {
       
        // The click sound plays for untriggered and collectable slots but not for collected ones;
        // only CanGet starts a claim.
        if (state_ != PRIVORASevendayTaskDailyState.Gotten)
        {
            var isCanGet = state_ == PRIVORASevendayTaskDailyState.CanGet;
            CMM.current.playSoundEffect("Audio/hitButton");
            if (isCanGet)
            {
                StartCoroutine(IEGet(itemGroup,teskId));
            }
        }
    }

    IEnumerator IEGet(PRIVORAItemGroup itemGroup,int taskId)
    {
        // Stops a second claim coroutine while the first is still waiting for the server.
        if (isClicked) { yield break; }
        isClicked = true;
            

        PRIVORAGetTaskDaily7DayAwardWrapper wrapper = new PRIVORAGetTaskDaily7DayAwardWrapper()

        {
            rewardId = taskId
        };
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            // On a server error the lock is released and the state is set back to CanGet. Because
            // the setter ignores an unchanged value, the visuals stay as they were.
            isClicked = false;
            state = PRIVORASevendayTaskDailyState.CanGet;
            yield break;
        }

        wrapper.syncToMemory();
        // Setting Gotten before the confirm board appears hides the effect and shows the collected
        // label.
        state = PRIVORASevendayTaskDailyState.Gotten;
        
        var panel = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        yield return this.StartCoroutine(panel.loadData(itemGroup));
        // The slot must sit under a PRIVORATaskBoard; that board is handed to the confirm board
        // and then closed.
        PRIVORATaskBoard board = transform.GetComponentInParent<PRIVORATaskBoard>();
        panel.SetTask(board, "Audio/commonAward");
        board.OnCloseClick();

        isClicked = false;
    }

    /// <summary>
    /// Starts as Undefined, so the first assignment of any real state runs the visual update in the
    /// setter.
    /// </summary>
    private PRIVORASevendayTaskDailyState state_ = PRIVORASevendayTaskDailyState.Undefined;

    public PRIVORASevendayTaskDailyState state { 
        get { return state_; } 
        set
        {
            // The visuals are only updated when the value changes.
            if(state_ != value)
            {
                state_ = value;
                if (state_ == PRIVORASevendayTaskDailyState.Untriggered)
                {
                    notGot_.gameObject.SetActive(true);
                    fx_.gameObject.SetActive(false);
                    gotText_.gameObject.SetActive(false);
                    img_.color = Color.black;
                    img_.color = new Color(1, 1, 1, 1);

                    img_.gameObject.SetActive(true);
                    gotCardText_.gameObject.SetActive(true);
                }
                else if(state_ == PRIVORASevendayTaskDailyState.CanGet)
                {
                    notGot_.gameObject.SetActive(true);
                    fx_.gameObject.SetActive(true);
                    gotText_.gameObject.SetActive(false);
                    img_.color = Color.white;
                    img_.gameObject.SetActive(true);
                    gotCardText_.gameObject.SetActive(true);
                }
                else
                {
                    notGot_.gameObject.SetActive(false);
                    fx_.gameObject.SetActive(false);
                    gotText_.gameObject.SetActive(true);
                    img_.gameObject.SetActive(true);
                    img_.color = Color.black;
                    gotCardText_.gameObject.SetActive(false);
                }
            }
            
        }
    }
}
