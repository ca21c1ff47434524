/*
 * Runs the main screen's 3D assistant scene: it picks random assistant lines, keeps the
 * worn-jersey model loaded and plays animator transitions. Start loads all AssistantMemo entries,
 * publishes the instance through the static current and starts two per-second countdowns that
 * Update keeps. The first counts down from 0:30 and then picks a new memo through
 * refreshTimeCounter, which shows its text and re-dresses the model through loadData and
 * reCapture. The second counts down from 0:08 and then reloads the buy-card text. Festival scenery
 * is switched once in Start when CMM.current.openState is set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public class zhujiemian : MonoBehaviour
{
    [SerializeField]
    private Animator animator_;
    [SerializeField]
    protected Transform role3D_;
    [SerializeField]
    private GameObject xuediping_;
    [SerializeField]
    private GameObject tiankongBlue_;
    [SerializeField]
    private GameObject tiankongBlack_;

    /// <summary>
    /// Set only in Start, so it is null until the first instance has started.
    /// </summary>
    public static zhujiemian current { get; private set; }

    private AssistantMemo assistantMemo_;//助教
    private AssistantMemo[] assistantMemos_;
    public LeagueMatchPage leagueMatchPage_;
    public MyTeamPage myTeamPage_;
    private AssistantJersey assistantJersey_;
    private GameObject real3DBallerObj_;
    private bool timeStart;
    private bool qiuTanTimeStart;
    /// <summary>
    /// Starts at -1 so the first choose3DGirl call loads a model unless a jersey's model is also
    /// -1.
    /// </summary>
    private int model = -1;
    private int mm;
    private int ss;
    private int mmm;
    private int sss;
    private float elapsedTime_;
    private float tempTime_;
    void Start()
    {
        assistantMemos_ = CCEntityFactory.createBySource<AssistantMemo>();
        current = this;
        refreshTimeCounter();
        refreshBuyCard();
        if (CMM.current.openState != null)
        {
            showFestivalEffect();
        }
    }

    void showFestivalEffect()
    {
        // NewYearsDay and any unlisted value leave the scenery as it is.
        FestivalOpenState fos = (FestivalOpenState)CMM.current.openState.FestivalOpenState;
        switch (fos)
        {
            case FestivalOpenState.SpringFestival:
                xuediping_.SetActive(true);
                tiankongBlack_.SetActive(false);
                tiankongBlue_.SetActive(true);
                break;
            case FestivalOpenState.Christmas:
                xuediping_.SetActive(true);
                tiankongBlack_.SetActive(true);
                tiankongBlue_.SetActive(false);
                break;
            case FestivalOpenState.NewYearsDay:
                break;
        }
    }


    /// <summary>
    /// Values 1 to 6 each play one animator state; any other value does nothing.
    /// </summary>
    public void play3DAnimator(int jiemian)
    {
        if (jiemian == 1)
        {
            animator_.Play("leftTomain");
        }
        if (jiemian == 2)
        {
            animator_.Play("mainToleft");
        }
        if (jiemian == 3)
        {
            animator_.Play("mainToright");
        }
        if (jiemian == 4)
        {
            animator_.Play("rightTomain");
        }
        if (jiemian == 5)
        {
            animator_.Play("push");
        }
        if (jiemian == 6)
        {
            animator_.Play("pull");
        }
    }
    public void loadData(AssistantMemo assistantMemo)
    {
        // Restarts the 0:30 countdown, so an outside call also delays the next memo change.
        mm = 0; ss = 30;
        timeStart = true;
        StartCoroutine(reCapture(assistantMemo));
    }

    public void choose3DGirl()
    {
        if (!GM.current.playerClub.CanLoadAssistantJerseyModel)
        {
            return;
        }
        assistantJersey_ = GM.current.playerClub.GetWearAssistantJersey;
        if (assistantJersey_ == null)
        {
            return;
        }
        // The model is swapped only when the model id changes; position and clothing below are
        // reapplied on every call.
        if (assistantJersey_.model != model)
        {
            model = assistantJersey_.model;
            if (real3DBallerObj_ != null)
            {
                // The previous model is returned to the pool under its object name before the new
                // one is taken.
                GM.current.objectPool.push(real3DBallerObj_.name, real3DBallerObj_);
            }
            string path = "Prefabs/DressingGirl/" + assistantJersey_.modelName;
            string name = assistantJersey_.modelName + "(Clone)";
            real3DBallerObj_ = GM.current.objectPool.pop(name, path, role3D_.transform);

            real3DBallerObj_.layer = LayerMask.NameToLayer("zhujiemian3d");
            // GetComponentsInChildren includes the root, so every object in the model's hierarchy
            // ends up on the zhujiemian3d layer.
            foreach (Transform t in real3DBallerObj_.GetComponentsInChildren<Transform>())
            {
                t.gameObject.layer = LayerMask.NameToLayer("zhujiemian3d");
            }
        }
        var girl = real3DBallerObj_.GetComponent<girlClothChose>();
        girl.setPosition();
        girl.cloth(assistantJersey_);
    }

    IEnumerator reCapture(AssistantMemo assistantMemo)
    {
        choose3DGirl();
        if (real3DBallerObj_ != null)
            real3DBallerObj_.GetComponent<girlClothChose>().pageAnimator(assistantJersey_.id, assistantMemo);
        yield return new WaitForEndOfFrame();
    }
    private void refreshBuyCard()
    {
        mmm = 0; sss = 8;
        qiuTanTimeStart = true;
        leagueMatchPage_.load3DBuyCardText();
    }

    public void refreshTimeCounter()
    {
        mm = 0; ss = 30;
        timeStart = true;
        // Range with int arguments excludes the maximum, so ran is 1 to 100. Values 1–30 give type
        // 1, 31–60 type 3, 61–90 type 4 and 91–100 type 2, which is 30/30/30/10 percent; for
        // example, ran 75 selects type 4.
        int ran = UnityEngine.Random.Range(1, 101);
        int typeId = 1;
        if (ran <= 30)
            typeId = 1;
        else if (ran > 30 && ran <= 60)
            typeId = 3;
        else if (ran > 60 && ran <= 90)
            typeId = 4;
        else if (ran > 90 && ran <= 100)
            typeId = 2;

        var currentAssistantMemos = assistantMemos_.Where(a => a.type == typeId).ToArray();
        // Every type 1 to 4 needs at least one memo; with none, Range(0, 0) returns 0 and indexing
        // the empty array throws.
        var memoIndex = UnityEngine.Random.Range(0, currentAssistantMemos.Length);
        var currentAssistantMemo = currentAssistantMemos[memoIndex];
        leagueMatchPage_.load3DText(currentAssistantMemo);
        loadData(currentAssistantMemo);
    }

    void Update()
    {
        if (timeStart)
        {
            elapsedTime_ += Time.deltaTime;
            // A tick fires once more than a second has built up; resetting to 0 drops the excess,
            // so ticks run slightly longer than a second.
            if (elapsedTime_ > 1)
            {
                elapsedTime_ = 0;
                if (ss <= 0)
                {
                    if (mm <= 0)
                        timeStart = false;
                    else
                    {
                        mm--;
                        ss = 59;
                    }
                }
                else
                {
                    ss--;
                    // From 30, ss drops below 27 on the fourth tick, and from then on isShow3DText
                    // is called on every tick.
                    if (ss < 27)
                        leagueMatchPage_.isShow3DText();
                }
                // The tick after 0:00 stops the timer, and refreshTimeCounter at once restarts it
                // with a new memo.
                if (!timeStart)
                {
                    refreshTimeCounter();
                }
            }
        }

        if (qiuTanTimeStart)
        {
            tempTime_ += Time.deltaTime;
            if (tempTime_ > 1)
            {
                tempTime_ = 0;
                if (sss <= 0)
                {
                    if (mmm <= 0)
                        qiuTanTimeStart = false;
                    else
                    {
                        mmm--;
                        sss = 59;
                    }
                }
                else
                {
                    sss--;
                    // isShow3DBuyCardText runs once per cycle, on the tick that reaches 0:00; the
                    // next tick restarts the countdown through refreshBuyCard.
                    if (sss < 1)
                        leagueMatchPage_.isShow3DBuyCardText();
                }
                if (!qiuTanTimeStart)
                    refreshBuyCard();
            }
        }
    }
}
