/*
 * Shows one match chat line: the bracketed club name plus either a text message or an animated
 * emoji. LoadData picks which of the two is visible and, for an emoji, loads its frames. Update
 * then cycles those frames while isPlayer is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchSentence : MonoBehaviour {

    [SerializeField]
    Text nameTxt;
    [SerializeField]
    Text MessageTxt;
    [SerializeField]
    Image emojiImg;

    /// <summary>
    /// True only while an emoji is shown; it gates frame cycling in Update.
    /// </summary>
    private bool isPlayer;
    private Sprite[] sprites;
    private float times;
    private int index;

    public void LoadData(PRIVORAChatData data, int itemIndex)
    {
        // Reset first, so a reused item that switches from emoji to text stops animating.
        isPlayer = false;
        nameTxt.text = "[" + data.chatClubMsg.clubName + "]";
        MessageTxt.gameObject.SetActive(data.chatType == PRIVORAChatType.Text);
        emojiImg.gameObject.SetActive(data.chatType == PRIVORAChatType.Emoji);
        if (data.chatType == PRIVORAChatType.Text)
        {
            MessageTxt.text = data.message;
        }
        else if (data.chatType == PRIVORAChatType.Emoji)
        {
            isPlayer = true;
            // The frames are all sprites under a Resources folder named by the message. If that
            // folder has no sprites, sprites[0] throws.
            sprites = Resources.LoadAll<Sprite>("Images/PRIVORAGifEmoji/" + data.message);
            emojiImg.sprite = sprites[0];
        }
    }

    void Update()
    {
        if (isPlayer && sprites.Length > index) {
            // times accumulates elapsed time. A new frame is shown once it exceeds 0.1 seconds,
            // and then times restarts from zero.
            times += Time.fixedUnscaledDeltaTime;
            if (times > 0.1f) {
                emojiImg.sprite = sprites[index];
                index++;
                times = 0;
                // Wraps when index passes the last slot, so with 5 frames it shows 0 to 4.
                if (index == sprites.Length) {
                    index = 0;
                }
            }
        }
    }
}
