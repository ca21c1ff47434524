/*
 * One reward tier button, which tracks whether its reward is out of reach, claimable or already
 * claimed, and switches its overlays to match. EliteCareerBigAward sets its count and state, and
 * routes taps to tryGetAward. A claimable tap opens EliteStarAwardBoard and passes this item
 * along. A non-claimable tap shows a tip for the reward. takeAward sends the claim to the server
 * using the league and tier stored by the most recent tryGetAward, so it must follow that call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EliteCareerBigAwardItem : MonoBehaviour {
    public enum State {
        Undefined = -1,
        Waiting = 0,
        CanGet = 1,
        Gotten = 2,
    }

    [SerializeField]
    private GameObject notGot_;
    [SerializeField]
    private GameObject fx_;
    [SerializeField]
    private GameObject gotText_;
    [SerializeField]
    public Image img_;

    [SerializeField]
    public Image qualityImg_;
    [SerializeField]
    public Image debrisImg_;

    [SerializeField]
    private Text starText_;

    [SerializeField]
    public Text gotCardText_;


    private int leagueId_;
    private int fullStarType_;
    private int count_;
    /// <summary>
    /// Set while a claim request is in flight, so repeated takeAward calls send only one request.
    /// </summary>
    private bool b_isClicked;


    /// <summary>
    /// Starting from Undefined makes the first assignment of any real state differ, so its visuals
    /// are always applied.
    /// </summary>
    private State state_ = State.Undefined;

    public void setCount(int count) {
        // count_ starts at 0, so setCount(0) on a fresh item leaves the text untouched.
        if (count_ != count) {
            count_ = count;
            starText_.text = count.ToString();
        }
    }

    public void tryGetAward(int leagueId, int fullStarType, int starGot) {
        leagueId_ = leagueId;
        fullStarType_ = fullStarType;

        // A claimed tier ignores taps. Otherwise the reward group is looked up again from the
        // league row, using "fullStarRewards" plus the tier number.
        if (state_ != EliteCareerBigAwardItem.State.Gotten) {
            bool canGet = state_ == EliteCareerBigAwardItem.State.CanGet;
            EliteCareerBig eliteCareerBig = CCEntityFactory.create<EliteCareerBig>(leagueId);
            ItemGroup itemGroup = CCEntityFactory.create<ItemGroup>(eliteCareerBig.getValue<int>("fullStarRewards" + fullStarType));

            if (canGet) {
                EliteStarAwardBoard eliteStarAwardBoard = CMM.current.ui.show<EliteStarAwardBoard>();
                // The board receives this item along with the threshold and the stars collected.
                StartCoroutine(eliteStarAwardBoard.loadData(itemGroup, canGet, count_, starGot, this));
            } else {
                CommonTip tip = CMM.current.ui.show<CommonTip>();
                tip.loadData(itemGroup.firstGroupItem.type, itemGroup.firstGroupItem.id);
            }
        }
    }

    public void takeAward() {
        StartCoroutine(getAward(leagueId_, fullStarType_));
    }

    private IEnumerator getAward(int leagueId, int fullStarType) {
        // A second call while a request is pending returns at once.
        if (b_isClicked)yield break;
        b_isClicked = true;
        EliteCareerRewardWrapper eliteCareerReward = new EliteCareerRewardWrapper();
        eliteCareerReward.eliteCareerBigId = leagueId;
        eliteCareerReward.fullStarType = EliteCareerRewardWrapper.generateFullStarString(fullStarType);
        yield return CMM.current.ui.StartCoroutine(eliteCareerReward.sync());
        if (eliteCareerReward.hasServerError) {
            // The flag is cleared on error so the player can retry.
            b_isClicked = false;
            yield break;
        }
        eliteCareerReward.syncToMemory();
        b_isClicked = false;
        // The tier is marked Gotten only after the server confirms and memory is updated.
        state = State.Gotten;
        CMM.current.playSoundEffect("Audio/receiveItems");

    }

    public State state {
        get { return state_; }
        set {
            // Visuals change only on a real state change, so assigning the same state again costs
            // nothing.
            if (state_ != value) {
                state_ = value;
                if (state_ == State.Waiting) {
                    notGot_.gameObject.SetActive(true);
                    fx_.gameObject.SetActive(false);
                    gotText_.gameObject.SetActive(false);
                    img_.color = Color.black;
                    img_.color = new Color(1, 1, 1, 1);
                    img_.gameObject.SetActive(true);
                    gotCardText_.gameObject.SetActive(true);
                }else if (state_ == State.CanGet)
                {
                    notGot_.gameObject.SetActive(true);
                    fx_.gameObject.SetActive(true);
                    gotText_.gameObject.SetActive(false);
                    img_.color = Color.white;
                    img_.gameObject.SetActive(true);
                    gotCardText_.gameObject.SetActive(true);
                }else {
                    // Any state other than Waiting or CanGet lands here, showing the claimed
                    // label, darkening the icon and hiding the count text.
                    notGot_.gameObject.SetActive(false);
                    fx_.gameObject.SetActive(false);
                    gotText_.gameObject.SetActive(true);
                    img_.gameObject.SetActive(true); img_.color = Color.black;
                    gotCardText_.gameObject.SetActive(false);
                }
            }
        }
    }
}
