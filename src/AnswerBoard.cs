using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Daily quiz board: fetches the progress from the server and shows the current question with four
/// answer items (AnswerItem sends each answer and asks for the next question), and previews the top
/// reward. The questions are drawn from the Answer table in a random order per load.
/// </summary>
public class AnswerBoard : MonoBehaviour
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
    protected NoBgRewardItem item_;
    protected int number_;

    protected int totalNumber_;
    protected Answer[] answers_;
    protected int[] arrIndex;

    protected AnswerType answerType_;

    private ItemGroup itemGroup_;
    private bool isOver;

    void Start()
    {
        closeBtn_.onClick.AddListener(closeClick);
    }

    public virtual void load(AnswerType answerType)
    {
        answerType_ = answerType;
        answers_ = CCEntityFactory.createBySource<Answer>();
        // Question order is drawn once per load; the server's count picks the position in this
        // order.
        arrIndex = GetIndexRandomNum(answers_.Length);
        getAnswerNew();
    }

    /// <summary>
    /// Lights the correct answer; index is 1-based, as the answer items are numbered.
    /// </summary>
    public void setTrueFx(int index)
    {
        var temp = GetComponentsInChildren<AnswerItem>();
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
        GetAnswerWrapper wrapper = new GetAnswerWrapper();
        wrapper.type = (int)answerType_;

        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        // The server reports the questions answered, so the question to show is the next one.
        number_ = wrapper.total + 1;
        totalNumber_ = wrapper.totalNum;
        itemGroup_ = wrapper.itemGroup;
        // An award flag of 1 ends the run even if questions remain.
        if (wrapper.award == 1)
        {
            isOver = true;
        }
        loadDate();
    }

    private void loadDate()
    {
        if (itemGroup_ != null && itemGroup_.groupItems != null && itemGroup_.groupItems.Length != 0)
        {
            item_.SetClick(false);
            // The last group entry is the top reward and is the one previewed.
            item_.loadData(itemGroup_.groupItems[itemGroup_.groupItems.Length - 1], false);
        }

        numberTotalText_.text = totalNumber_.ToString();
        content_.CCRemoveAllChildren();
        if (number_ > totalNumber_ || isOver)
        {
            // Every question is answered.
            numberText_.text = totalNumber_.ToString();
        }
        else
        {
            numberText_.text = number_.ToString();
            // number_ is 1-based; arrIndex maps it to a shuffled question index.
            Answer answer = answers_[arrIndex[number_ - 1]];
            keyText_.text = string.Format("{0}.{1}", number_, answer.topic);
            for (int i = 0; i < 4; i++)
            {
                CMM.current.ui.show<AnswerItem>(content_).loadDate(answer, i + 1, answerType_);
            }
        }

        maskImg_.SetActive(false);
    }

    /// <summary>
    /// Returns 10 distinct indices in [0, maxValue) by partial shuffle; maxValue must be at least
    /// 10.
    /// </summary>
    protected int[] GetIndexRandomNum(int maxValue)
    {
        System.Random r = new System.Random();
        int max = maxValue;
        int[] arr = new int[max];
        int[] newarr = new int[10];
        for (int i = 0; i < maxValue; i++)
        {
            arr[i] = i;
        }
        // A drawn number is swapped to the end of the range so it is not drawn again.
        for (int j = 0; j < 10; j++)
        {
            int index = r.Next(0, max);
            newarr[j] = arr[index];
            arr[index] = arr[max - 1];
            max--;
        }
        return newarr;
    }

    private void closeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Refreshes the parent task list so its progress text reflects this session.
        GetComponentInParent<TaskBoard>().getTaskDailyData();
        transform.CCClose(true);
    }
}
