/*
 * Shows a floating text popup that stays opaque for display_duration seconds, fades over a further
 * half second, then destroys its GameObject. Each set of message restarts that timer. A changed
 * text also runs resize, which waits for the frame to end and then resizes the panel to the text
 * width plus 150 over 0.1 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FloatMessage : MonoBehaviour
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
        rectTrans_.runAction(new CCResizeToAP(new Vector2(this.message_.rectTransform.rect.width + 150, rectTrans_.sizeDelta.y), start_ani_duration));
    }

    public string message
    {
        get { return message_.text; }
        set
        {
			if(this.message_.text != value)
			{
				message_.text = value;
				StartCoroutine(resize());
			}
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
            // With the default 1.5, an elapsed time of 1.75 gives alpha 1 - 0.25 / 0.5 = 0.5.
            canvasGroup_.alpha = 1 - (elapsed_ - display_duration) / fade_out_duration;
        }
    }
}
