/*
 * Shows one chat bubble. Text messages from the all-people system and double-row types show as
 * text. Emoji messages show as a sprite animation loaded from a folder named by the message. After
 * loading, the bubble runs a scale action, waits 3 s, then closes itself. Update then cycles the
 * emoji frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PRIVORALineupRankPlayerInfoChat : MonoBehaviour
{
    [SerializeField]
    protected GameObject object_;  
    [SerializeField]
    protected Text messageText_;
    [SerializeField]
    private Image emojiImg;
    private bool isPlayer;
    private Sprite[] sprites;
    private float times;
    private int index;

    public void loadData(PRIVORAChatData data)
    {
        int value = PlayerPrefs.GetInt("PRIVORAQualifyGameRankOpen");
        // The offset is applied only in scene build index 9 and only when the stored flag is
        // nonzero. It moves the bubble 50 units along x, once for each loadData call.
        if (SceneManager.GetActiveScene().buildIndex.Equals(9) && value != 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x + 50, transform.localPosition.y, transform.localPosition.z);
        }

        // isPlayer gates the animation in Update. Only emoji messages set it.
        isPlayer = false;
        if (data.chatType == PRIVORAChatType.AllPeopleSystem || data.chatType == PRIVORAChatType.DoubleRow)
        {
            messageText_.gameObject.SetActive(true);
            messageText_.text = data.message;
        } 
        else if (data.chatType == PRIVORAChatType.Emoji)
        {
            emojiImg.gameObject.SetActive(true);
            isPlayer = true;
            // Every sprite in the folder named by the message becomes one frame, and frame 0 is
            // shown at once.
            sprites = Resources.LoadAll<Sprite>("Images/PRIVORAGifEmoji/" + data.message);
            emojiImg.sprite = sprites[0];
        }

        object_.transform.runAction(new CCSequence(
            new CCScaleTo(1.0f, 0.2f),
            new CCDelayTime(3.0f),
            new CCCallFunc(() =>
            {
                transform.PRIVORAClose(false);
            })));
    }

    // Update is called once per frame
    void Update () {
        // Frames advance every 0.1 s of unscaled time. The index wraps when it passes the last
        // slot, so with 5 frames, 0 to 4 loop.
        if (isPlayer && sprites.Length > index)
        {
            times = times + Time.fixedUnscaledDeltaTime;
            if (times > 0.1f)
            {
                  // index starts at 0, so the first tick shows frame 0 again before it moves on.
                  emojiImg.sprite = sprites[index];
                  times = 0;
                  index++;
                  if (index == sprites.Length)
                  {
                      index = 0;
                  }
            }
        }
    }
}
