/*
 * Quick-request menu for the double-row team chat. Each button either opens one of the board_
 * sub-panels or, for indexes above 3, sends a preset text straight to the DoubleRowTeam channel.
 * setActive swaps between the request panel and the normal content, and close also collapses the
 * linked chat board once a message goes out.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchCooperation : MonoBehaviour
{
    [SerializeField] protected Button[] buttons;
    [SerializeField] protected GameObject doubleRowPanel;
    [SerializeField] protected GameObject contentObj;
    [SerializeField] protected GameObject[] board_;
    [SerializeField] protected PRIVORADoubleRowChatMatchBoard privoRaChatMatchBoard;

    void Start()
    {
        for (int i = 0, max = buttons.Length; i < max; i++)
        {
            // Copies the loop variable so each lambda captures its own index rather than the final
            // value of i.
            int index = i;
            buttons[i].onClick.AddListener(() => { OnClick(index); });
        }
    }

    public void loadData()
    {
        setActive(false);
        for (int i = 0, max = board_.Length; i < max; i++)
        {
            board_[i].gameObject.SetActive(false);
        }
    }

    public void setActive(bool isClick)
    {
        doubleRowPanel.gameObject.SetActive(isClick);
        contentObj.gameObject.SetActive(!isClick);
    }

    private void OnClick(int index)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        setActive(true);
        // Indexes 0 to 3 select a sub-panel; index 4 sends one preset message and any higher index
        // sends the other.
        if (index > 3)
        {
            meixiCluoClick(index);
            return;
        }
        for (int i = 0, max = board_.Length; i < max; i++)
        {
            if (i == index)
            {
                board_[i].gameObject.SetActive(true);
            }
            else
            {
                board_[i].gameObject.SetActive(false);
            }
        }
    }

    private void meixiCluoClick(int index)
    {
        if (index == 4)
        {
            sendChatInfo("我需要梅西");
        }
        else
        {
            sendChatInfo("我需要C罗");
        }
    }

    private void sendChatInfo(string content)
    {
        DFCGM.current.chatManager.SendChatInfo(content, PRIVORAChatChannel.DoubleRowTeam, PRIVORAChatType.Text);
        close();
    }

    public void close()
    {
        setActive(false);
        // closeClick on the board clears its input field and collapses it.
        privoRaChatMatchBoard.closeClick();
    }

}
