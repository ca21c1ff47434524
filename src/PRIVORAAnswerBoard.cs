/*
 * Runs a quiz board. `load` fixes the answer type, reads every answer entry and shuffles their
 * indices, then asks the server for progress. `getAnswer` stores the server's counts and reward
 * group, and `loadDate` redraws the board from those fields. Before the last question it shows the
 * next question with four option items; after it, or once the server reports the award as taken,
 * it shows the result. The get button claims the award, shows the rewards, then closes the board
 * and refreshes the parent task board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

using UniLinq;

public class PRIVORAAnswerBoard : MonoBehaviour
{
    [SerializeField]
    protected Text keyText_;
    [SerializeField]
    protected Text numberTotalText_;
    [SerializeField]
    protected Text numberText_;
    [SerializeField]
    protected RectTransform content_;
    [SerializeField]
    protected Button closeBtn_;
    [SerializeField]
    protected GameObject maskImg_;
    [SerializeField]
    Button getBtn_;

    [SerializeField]
    protected PRIVORANoBgRewardItem item_;
    protected int number_;

    protected int totalNumber_;
    protected int minAwardNumber_;
    protected PRIVORAAnswer[] answers_;
    protected int[] arrIndex;
    protected int right_;

    protected PRIVORAAnswerType answerType_;

    private PRIVORAItemGroup itemGroup_;
    private bool isOver;

    void Start()
    {
        closeBtn_.onClick.AddListener(closeClick);
        getBtn_.onClick.AddListener(getClick);
        // The get button stays hidden until loadDate reaches a result with enough right answers.
        getBtn_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Virtual because the lantern riddles board is shown through this type and loaded with the
    /// same call. The shuffle must exist before getAnswerNew, because loadDate reads arrIndex to
    /// pick the question.
    /// </summary>
    public virtual void load(PRIVORAAnswerType answerType)
    {
        answerType_ = answerType;
        answers_ = PRIVORAEntityFactory.createBySource<PRIVORAAnswer>();
        arrIndex = GetIndexRandomNum(answers_.Length);
        getAnswerNew();
    }


    /// <summary>
    /// index is the 1-based option number that loadDate passes to each item as i + 1, so it is
    /// shifted to a 0-based child position.
    /// </summary>
    public void setTrueFx(int index)
    {
        var temp = GetComponentsInChildren<PRIVORAAnswerItem>();
        temp[index - 1].showFx();
    }

    public void setMask()
    {
        maskImg_.SetActive(true);
    }

    public void getAnswerNew()
    {
        StartCoroutine(getAnswer());
    }

    IEnumerator getAnswer()
    {
        PRIVORAGetAnswerWrapper wrapper = new PRIVORAGetAnswerWrapper();
        wrapper.type = (int)answerType_;

        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        // total is the count already answered, so the board shows the next one: a total of 4 shows
        // question 5, read through arrIndex[4].
        number_ = wrapper.total + 1;
        right_ = wrapper.right;
        totalNumber_ = wrapper.totalNum;
        // The threshold comes from the same reward group that is stored next, so getReward and
        // getRewardName read the tiers it was measured against.
        minAwardNumber_ = getMinIndex(wrapper.itemGroup);
        itemGroup_ = wrapper.itemGroup;
        if (wrapper.award == 1)
        {
            isOver = true;
        }
        loadDate();
        yield return null;
    }

    private void loadDate()
    {
        // The preview always shows the last tier of the group.
        if (itemGroup_ != null && itemGroup_.groupItems != null && itemGroup_.groupItems.Length != 0)
        {
            item_.SetClick(false);
            item_.loadData(itemGroup_.groupItems[itemGroup_.groupItems.Length - 1],false);
        }

        numberTotalText_.text = totalNumber_.ToString();
        // Old option items are removed on every redraw so a new question never lists the previous
        // options as well.
        UIDFCExtend.PRIVORARemoveAllChildren(content_);
        if (number_ > totalNumber_ ||isOver)
        {
            // Below the threshold no get button appears, but get() still sends the award request
            // to the server.
            if (right_ < minAwardNumber_)
            {
                keyText_.text = string.Format("答对问题不满{0}条，无法获得相应奖励，请再接再厉！", minAwardNumber_);
                StartCoroutine(get());
            }
            else
            {
                keyText_.text = string.Format("恭喜答对{0}道题，获得奖励{1}{2}!", right_, getReward(right_), getRewardName(right_));
                // number_ is already one past the last question here, so one is taken off to show
                // the count played.
                numberText_.text = (number_ - 1).ToString();

                getBtn_.gameObject.SetActive(true);
            }
            
        }
        else
        {
            numberText_.text = number_.ToString();
            int index = arrIndex[number_ - 1];
            PRIVORAAnswer answer = answers_[index];
            keyText_.text = string.Format("{0}.{1}", number_, answer.topic);
            for (int i = 0; i < 4; i++)
            {
                // Options are numbered 1 to 4, the same numbers setTrueFx receives.
                CMM.current.ui.show<PRIVORAAnswerItem>("Prefabs/UI/Task/", content_).loadDate(answer, i + 1, answerType_);
            }
        }

        maskImg_.SetActive(false);
    }

    /// <summary>
    /// Finds the 1-based position of the first tier with a positive amount, and 0 if there is none.
    /// With amounts [0, 0, 5, 10] it returns 3, so at least three right answers are needed for an
    /// award.
    /// </summary>
    private int getMinIndex(PRIVORAItemGroup itemGroup)
    {
        if (itemGroup != null && itemGroup.groupItems != null && itemGroup.groupItems.Length!= 0)
        {
            for (int i = 0, length = itemGroup.groupItems.Length; i < length; i++)
            {
                if (itemGroup.groupItems[i].number > 0)
                {
                    return i+1;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Tier right - 1 holds the reward for that many right answers: with amounts [0, 0, 5, 10] and
    /// right = 3 it returns 5. It returns 0 when the group has fewer tiers than right.
    /// </summary>
    private int getReward(int right)
    {
        if (itemGroup_ != null && itemGroup_.groupItems != null && itemGroup_.groupItems.Length >= right)
        {
            return (int)itemGroup_.groupItems[right - 1].number;
        }

        return 0;
    }

    /// <summary>
    /// Resolves the display name by item type. Cards are searched by id, the currency-like types
    /// share one name per type, and item, badge, jersey and fashion types are built from their id.
    /// Any other type gives an empty string.
    /// </summary>
    private string getRewardName(int right)
    {
        if (itemGroup_ != null && itemGroup_.groupItems != null && itemGroup_.groupItems.Length >= right)
        {
            var groupItem = itemGroup_.groupItems[right - 1];
            switch (groupItem.type)
            {
                case PRIVORAClassType.Card:
                    return PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == groupItem.id).name;
                case PRIVORAClassType.Money:
                case PRIVORAClassType.PopularityNumbers:
                case PRIVORAClassType.Diamond:
                case PRIVORAClassType.Energy:
                case PRIVORAClassType.ClubExp:
                case PRIVORAClassType.SocietyCount:
                case PRIVORAClassType.SocietySum:
				case PRIVORAClassType.ExpeditionMoney:
                case PRIVORAClassType.SocietyLeaguePoints:
				case PRIVORAClassType.SocietyReputationPoints:
                case PRIVORAClassType.SocietyMoney:
                case PRIVORAClassType.LeagueCount:
				case PRIVORAClassType.GoldenAwardsCount:
				case PRIVORAClassType.VIPExp:
				case PRIVORAClassType.TacticsMoney:
				case PRIVORAClassType.QualifyScore:
				case PRIVORAClassType.HonorCup:
				case PRIVORAClassType.DoubleScore:
                    return PRIVORAEntityFactory.create<PRIVORAItemType>((int)groupItem.type).name;
                case PRIVORAClassType.PRIVORAConsumeItem:
                case PRIVORAClassType.PRIVORAConsumeItemDebris:
                case PRIVORAClassType.PRIVORACardSoulStone:
                case PRIVORAClassType.PRIVORADesignScroll:
                case PRIVORAClassType.PRIVORADesignScrollDebris:
                case PRIVORAClassType.FreeArmorMaterial:
                case PRIVORAClassType.PRIVORAFreeArmorDebris:
                    var entity = PRIVORAEntityFactory.create(groupItem.type, groupItem.id) as PRIVORAItem;
                    return entity.name;
                case PRIVORAClassType.Badge:
                    return PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(groupItem.id).name;
                case PRIVORAClassType.Jersey:
                    return PRIVORAEntityFactory.create<PRIVORACardJersey>(groupItem.id).name;
                case PRIVORAClassType.SecretaryCloth:
                    return PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(groupItem.id).name;
                default:
                    return "";
            }
        }
        return "";
    }

    /// <summary>
    /// Partial shuffle that draws ten distinct indices from 0 to maxValue - 1. Each draw picks a
    /// slot among the first max values and overwrites it with the last unpicked value, then shrinks
    /// max. With 12 answers, picking slot 3 stores 3, puts 11 into slot 3 and leaves max at 11.
    /// </summary>
    protected int[] GetIndexRandomNum(int maxValue)
    {
        int minValue = 0;
        System.Random r = new System.Random();
        int max;
        int[] arr = new int[max = Mathf.Abs(maxValue-minValue)];           ////创建数组，包括参数范围内的所有值
        int[] newarr = new int[10];                       // 创建一个新数组保存取出来的数，最终结果就是这个数组

        int k = 0;
        for (int i = minValue; i < maxValue; i++)     // 为数组赋值
        {
            arr[k] = i;
            k++;
        }

        for (int j = 0; j < 10; j++) // 随机取数。为了不出现已经取过的数，所以最终元素与取出的元素交换，保证已经取过的在数组后面
        {
            int index = r.Next(0, max);
            newarr[j] = arr[index];
            //////把已经取过的数，放到数组最后面，与最后一个交换
            arr[index] = arr[max - 1];
            max--;
        }
        return newarr;
    }

    private void closeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The parent task board reloads its daily data before this board closes, so its progress
        // reflects the answers just given.
        GetComponentInParent<PRIVORATaskBoard>().getTaskDailyData();
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    void getClick()
    {
        StartCoroutine(getWrapper());
    }

    /// <summary>
    /// Claims the award. Only when the server returns no error does it show the returned items and
    /// close the board.
    /// </summary>
    IEnumerator getWrapper()
    {

        DFCgetAnswerAward wrapper = new DFCgetAnswerAward();
        wrapper.type = (int)answerType_;

        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        PRIVORACommonConfirmBoard getRewardBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        StartCoroutine(getRewardBoard.loadData(wrapper.itemGroup));

        closeClick();
        
    }

    /// <summary>
    /// Sends the same claim request as getWrapper, but shows nothing and leaves the board open.
    /// </summary>
    IEnumerator get()
    {
        DFCgetAnswerAward wrapper = new DFCgetAnswerAward();
        wrapper.type = (int)answerType_;

        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

    }
}
