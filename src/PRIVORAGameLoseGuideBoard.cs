/*
 * Validates a club name typed into an input field and, if it passes, writes it to the player's
 * club. A click goes through changeClubNameClick, which uses isExeOK as a re-entry flag before
 * starting the OnChangeClubNameClick coroutine. Each rejection shows a localized message, plays a
 * warning sound and clears the flag, and OnEnable clears it whenever the board reappears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGameLoseGuideBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    RectTransform contextTrans_;

    [SerializeField]
    RectTransform clubNameBoard_;

    [SerializeField]
    protected InputField clubNameText_;                 //输入的队名

    [SerializeField]
    protected Text inputText_;                          //输入框缓冲数据

    [SerializeField]
    protected Text reBuilderText_;                      //起名文字

    [SerializeField]
    protected Text loseText_;                           //文字转化

    [SerializeField]
    protected Button changeClubNameButton_;             //更换队名按钮

    [SerializeField]
    protected Button randomButton_;                     //随机生成队名


    int hitNumber;
    bool isExeOK;
    bool busy;
    private IEnumerator Start()
    {
        yield break;
    }

    public void loadData(int ourGoal, int oppGoal)
    {
       
    }

    protected void changeClubNameClick()
    {
        if (!isExeOK)
        {
            isExeOK = true;
            StartCoroutine(OnChangeClubNameClick());
        }
    }

    protected IEnumerator OnChangeClubNameClick()
    {
        // Trim makes a name of only whitespace count as empty, so it gets this message rather than
        // the space message below.
        if (clubNameText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("俱乐部名称为空!")));
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }

        #region  判断长度

        System.Text.RegularExpressions.Regex reg2 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]");
        string str = clubNameText_.text;
        // Each character in U+4E00–U+9FA5 becomes two, so the limit of 14 allows 7 such characters
        // or 14 others; five Chinese characters plus two letters count as 12 and pass.
        str = reg2.Replace(str, "**");//1个汉字替换为2个asc码字符
        if (str.Length > 14)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("俱乐部名称长度最大为7个字，请重新输入！"));
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        #endregion

        // Any space, even inside the name, rejects it.
        if (clubNameText_.text.Contains(" "))
        {
            CMM.current.ui.showSingletonMessage("Prefabs/Common/", string.Format(DFCI.DFClocalize("输入内容不能含有空格")));
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }

        DFCGM.current.PRIVORAPlayerClub.name = clubNameText_.text;//设置新队名


    }

    protected void randomButtonClick()
    {
        StartCoroutine(OnRandomButtonClick());
    }

    protected IEnumerator OnRandomButtonClick()
    {
        // A click while the coroutine is still running returns at once.
        if (busy)
        {
            yield break;
        }

        busy = true;

        
        busy = false;

        yield return new WaitForEndOfFrame();
    }

    private void OnEnable()
    {
        isExeOK = false;
    }
}
