/*
 * Shows one daily quiz entry. load sets its background, title, progress text and reward preview
 * from the server's answer data, and the button opens the matching quiz board under the task
 * board. For the normal type, an effect is switched on while guide step 2001 has not been passed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORAAnswerDailyItem : MonoBehaviour
{
    [SerializeField]
    protected Button gotoBtn_;
    [SerializeField]
    protected Text text_;
    [SerializeField]
    GameObject fx_;

    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected string[] titles_;
    [SerializeField]
    protected PRIVORANoBgRewardItem item_;
    [SerializeField]
    protected RectTransform contert_;
    [SerializeField]
    protected Image bg_;
    [SerializeField]
    protected Sprite[] bgs_;

    PRIVORAAnswerType answerType_;

    void Start()
    {
        gotoBtn_.onClick.AddListener(click);
        // answerType_ is read here, so these checks see whatever load stored before the first
        // frame.
        if (answerType_ != PRIVORAAnswerType.Normal)
            return;

        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(2001) && fx_ != null)
        {
            fx_.gameObject.SetActive(true);
            // updateToServer only waits until the end of the frame and changes no data.
            StartCoroutine(updateToServer());
        }
    }

    void click()
    {

        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORATaskBoard taskBoard = GetComponentInParent<PRIVORATaskBoard>();
        PRIVORAAnswerBoard board = null;
        if (answerType_ == PRIVORAAnswerType.Normal)
        {
            // The lantern riddles board is held through the base board type, so one load call
            // starts either quiz.
            board = CMM.current.ui.show<PRIVORAAnswerBoard>("Prefabs/UI/Task/", taskBoard.transform);
        }
        else
        {
            board = CMM.current.ui.show<PRIVORALanternRiddlesBoard>("Prefabs/UI/Task/", taskBoard.transform);
        }
        board.load(answerType_);
        

    }

    public void load(PRIVORAGetAnswerWrapper getAnswerWrapper, PRIVORAAnswerType answerType)
    {
        answerType_ = answerType;
        // Background sprites follow the enum values minus one, so a type with value 1 uses
        // bgs_[0].
        bg_.sprite = bgs_[(int)answerType_ - 1];

        // Shown as answered over total, for example "4/10".
        text_.text = string.Format("{0}/{1}", getAnswerWrapper.total, getAnswerWrapper.totalNum);
        if (answerType == PRIVORAAnswerType.Normal)
        {
            title_.text = titles_[0];
        }
        else
        {
            title_.text = titles_[1];
        }

        UIDFCExtend.PRIVORARemoveAllChildren(contert_);
        if (getAnswerWrapper.itemGroup != null && getAnswerWrapper.itemGroup.groupItems != null && getAnswerWrapper.itemGroup.groupItems.Length != 0)
        {
            int length = getAnswerWrapper.itemGroup.groupItems.Length;
            item_.SetClick(false);
            item_.loadData(getAnswerWrapper.itemGroup.groupItems[length-1],false);
           
            var rewardItem = CMM.current.ui.show<PRIVORANoBgRewardItem>("Prefabs/Common/", contert_);
            rewardItem.SetClick(false);
            rewardItem.loadData(getAnswerWrapper.itemGroup.groupItems[length-1], true);
            // The extra preview item shows the top tier as a range, for example " X 0~10", because
            // the amount won depends on right answers.
            rewardItem.ShowSpecialNum(" X 0~" + getAnswerWrapper.itemGroup.groupItems[length-1].number);
            rewardItem.changeNumScale(new Vector3(1.4f, 1.4f, 1f));
        }
    }

    IEnumerator updateToServer()
    {
        yield return new WaitForEndOfFrame();
    }
}
