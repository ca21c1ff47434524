/*
 * One emoji button. loadData records the board and the emoji id and sets the button's sprite. A
 * click sends the id as an emoji chat message and then closes the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchEmojiCell : MonoBehaviour
{
    [SerializeField] private Button iconBtn;
    private int content;
    private PRIVORAChatMatchBoard privoRaChatMatchBoard_;
    // Use this for initialization
    void Start()
    {
        iconBtn.onClick.AddListener(iconClick);
    }

    public void loadData(PRIVORAChatMatchBoard privoRaChatMatchBoard, int emojiIndex)
    {
        privoRaChatMatchBoard_ = privoRaChatMatchBoard;
        content = emojiIndex;

        // Loads all sprites from the folder named after the emoji id.
        Resources.LoadAll<Sprite>(string.Format("Images/PRIVORAGifEmoji/{0}", emojiIndex));
        iconBtn.image.sprite = CMM.current.ui.createSprite<PRIVORANewEmoji>(emojiIndex);
    }

    void iconClick()
    {
        // The id is sent as its decimal string on the chat manager's current channel, not on a
        // fixed one.
        DFCGM.current.chatManager.SendChatInfo(content.ToString(), DFCGM.current.chatManager.chatChannel, PRIVORAChatType.Emoji, 0, null, null, null, null, null, null);

        privoRaChatMatchBoard_.closeClick();
    }
}
