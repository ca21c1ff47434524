/*
 * Shows a floating tip that stays opaque for display_duration seconds, fades over a further half
 * second, then destroys its GameObject. Time is counted as unscaled time, so a zero timeScale does
 * not stop it. Its resize coroutine only waits for the end of the frame and leaves the panel size
 * unchanged.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FloatTipMessage : MonoBehaviour
{
    public float display_duration = 1.5f;

    [SerializeField]

    private Text message_;

    private RectTransform rectTrans_;
    private CanvasGroup canvasGroup_;

    private const float fade_out_duration = 0.5f;
    private const float start_ani_duration = 0.1f;

    private float elapsed_ = 0f;

    void Awake()
    {
        rectTrans_ = transform as RectTransform;
        canvasGroup_ = this.GetComponent<CanvasGroup>();
    }

    IEnumerator resize()
    {
        //必须等一帧，否则字符串长度还没有
        yield return new WaitForEndOfFrame();
    }

    public string message
    {
        get { return message_.text; }
        set
        {
            if (this.message_.text != value)
            {
                message_.text = value;
                StartCoroutine(resize());
            }
            // The timer resets even when the text is unchanged, so repeating the same tip restarts
            // its full display time.
            elapsed_ = 0;
            canvasGroup_.alpha = 1;
        }
    }

    void LateUpdate()
    {
        elapsed_ += Time.unscaledDeltaTime;
        if (elapsed_ >= display_duration + fade_out_duration)
        {
            DestroyImmediate(this.gameObject);
        }
        else if (elapsed_ > display_duration)
        {
            canvasGroup_.alpha = 1 - (elapsed_ - display_duration) / fade_out_duration;
        }
    }
}
