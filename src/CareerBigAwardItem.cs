/*
 * Shows a single reward tier and runs its claim. The state property decides which overlays are
 * visible: the locked cover, the glow effect or the claimed label. tryGetAward saves the league
 * and tier, then opens a StarAwardBoard for a claimable reward or a CommonTip describing it
 * otherwise. takeAward sends the claim using those saved values, so it must come after
 * tryGetAward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CareerBigAwardItem : MonoBehaviour
{
    [SerializeField]
    GameObject notGot_;
    [SerializeField]
    GameObject fx_;
    [SerializeField]
    GameObject gotText_;
    [SerializeField]
    public Image img_;
    [SerializeField]
    public Image qualityImg_;
    [SerializeField]
    public Image debrisImg_;
    [SerializeField]
    Text starText_;
    [SerializeField]
    public Text gotCardText_;

    /// <summary>
    /// Starting at Undefined makes the first real state assignment always apply its visuals.
    /// </summary>
    State state_ = State.Undefined;

    int leagueId_;
    int fullStarType_;
    int count_;
    /// <summary>
    /// Set while a claim request is pending, so repeated takeAward calls do nothing until the
    /// request succeeds or fails.
    /// </summary>
    bool b_isClicked;

    public void setCount(int count)
    {
        // Because count_ starts at 0, calling setCount(0) first never writes the text.
        if (count_ != count)
        {
            count_ = count;
            starText_.text = count.ToString();
        }
    }

    public void tryGetAward(int leagueId, int fullStarType, int starGot)
    {
        leagueId_ = leagueId;
        fullStarType_ = fullStarType;

        // The league and tier are saved before this return, so a later takeAward still uses them.
        if (this.state_ == State.Gotten)
            return;

        bool canGet = this.state_ == CareerBigAwardItem.State.CanGet;
        CareerBig careerBig = CCEntityFactory.create<CareerBig>(leagueId);
        // The key is built from the tier number, e.g. tier 2 reads "fullStarRewards2".
        ItemGroup awardItem = CCEntityFactory.create<ItemGroup>(careerBig.getValue<int>("fullStarRewards" + fullStarType));

        CMM.current.playSoundEffect("Audio/hitButton");
        if (canGet)
        {
            var starAwardBoard = CMM.current.ui.show<StarAwardBoard>();
            StartCoroutine(starAwardBoard.loadData(awardItem, canGet, count_, starGot, this));
        }
        else
        {
            CMM.current.ui.show<CommonTip>().loadData(awardItem.firstGroupItem.type, awardItem.firstGroupItem.id);
        }
    }

    public void takeAward()
    {
        this.StartCoroutine(getAward(this.leagueId_, this.fullStarType_));
    }

    IEnumerator getAward(int leagueId, int fullStarType)
    {
        if(b_isClicked)
        {
            yield break;
        }

        b_isClicked = true;

        CareerRewardWrapper rw = new CareerRewardWrapper();
        rw.careerBigId = leagueId;
        rw.fullStarType = CareerRewardWrapper.generateFullStarString(fullStarType);
        yield return CMM.current.ui.StartCoroutine(rw.sync());

        // server error, return
        if (rw.hasServerError)
        {
            // The flag is cleared on error so the player can try again; the state stays unchanged.
            b_isClicked = false;
            yield break;
        }

        // updates memory
        rw.syncToMemory();

        b_isClicked = false;
        // Setting Gotten switches the visuals to the claimed look through the state setter.
        state = CareerBigAwardItem.State.Gotten;
        
        CMM.current.playSoundEffect("Audio/receiveItems");
    }

    public enum State
    {
        Undefined = -1,
        Waiting = 0,
        CanGet = 1,
        Gotten = 2
    }

    public State state
    {
        get { return state_; }
        set
        {
            // Visuals change only when the value differs, so setting the same state again does
            // nothing.
            if (state_ != value)
            {
                state_ = value;
                if (state_ == State.Waiting)
                {
                    notGot_.gameObject.SetActive(true);
                    fx_.gameObject.SetActive(false);
                    gotText_.gameObject.SetActive(false);

                    img_.color = Color.black;
                    img_.color = new Color(1, 1, 1, 1);
                    img_.gameObject.SetActive(true);
                    gotCardText_.gameObject.SetActive(true);

                }
                else if (state_ == State.CanGet)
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
                    // A claimed reward keeps its icon visible but tinted black, and its count text
                    // is hidden.
                    img_.color = Color.black;
                    gotCardText_.gameObject.SetActive(false);
                }
            }
        }
    }
}
