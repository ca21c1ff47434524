/*
 * One preset phrase button. loadData shows the memo of the PRIVORAChatQuick with the given id. A
 * click sends that text to the current chat channel and closes the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchQuickCell : MonoBehaviour
{
    [SerializeField] private Button iconBtn;
    [SerializeField] private Text contentText;
    private PRIVORAChatMatchBoard privoRaChatMatchBoard_;
    // Use this for initialization
    void Start()
    {
        iconBtn.onClick.AddListener(iconClick);
    }

    public void loadData(PRIVORAChatMatchBoard privoRaChatMatchBoard, int quickIndex)
    {
        privoRaChatMatchBoard_ = privoRaChatMatchBoard;

        PRIVORAChatQuick privoRaChatQuick_ = PRIVORAEntityFactory.create<PRIVORAChatQuick>(quickIndex);
        contentText.text = privoRaChatQuick_.memo;
    }

    void iconClick()
    {
        string content = contentText.text;
        //是否点击@信息
        if (privoRaChatMatchBoard_.isAt)
        {
            // When the board's isAt flag is set, the board's input text goes in front of the
            // phrase. An input "X " and a phrase "Y" send "X Y".
            content = privoRaChatMatchBoard_.getInputTxt() + contentText.text;
        }

        DFCGM.current.chatManager.SendChatInfo(content, DFCGM.current.chatManager.chatChannel, PRIVORAChatType.Text, 0, null, null, null, null, null, null);

        privoRaChatMatchBoard_.closeClick();
    }
}
