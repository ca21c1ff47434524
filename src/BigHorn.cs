/*
 * Shows a scrolling banner. display brings it to the front, hides the diamond background, slides
 * the text from the parent's right edge over 3 s, holds it 1 s, then scrolls it out and destroys
 * the object. SetDiamondImg shows the background, so call it after display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class BigHorn : MonoBehaviour
{
    [SerializeField]
    private Text text_;

    [SerializeField]
    private Image bgImg_;

    private void Awake()
    {
    }

    public void display(string text)
    {
        gameObject.SetActive(true);
        bgImg_.gameObject.SetActive(false);
        transform.SetAsLastSibling();
        StartCoroutine(i_display(text));
    }

    private IEnumerator i_display(string text)
    {
        if (text == null)
        {
            yield break;
        }
        RectTransform rect = text_.transform as RectTransform;
        RectTransform p = text_.transform.parent as RectTransform;
        
        text_.text = text;
        rect.anchoredPosition = new Vector2(p.rect.width, rect.anchoredPosition.y);

        // Waits one frame so the text rect has its laid-out width before distances are computed.
        yield return new WaitForEndOfFrame();

        // The exit speed is 70 units per second: a 340-wide text takes 5 s.
        float moveDuration = (rect.rect.width + 10) / 70;
        float startDienTime = 3;
        float waitTime = 1;

        TransformExtend.runActions(
            rect,

            //3秒出现文字
            new CCMoveToAP(new Vector2(10, rect.anchoredPosition.y), startDienTime),
            //停留1秒
            new CCDelayTime(waitTime),
            //移出屏幕
            new CCMoveToAP(new Vector2(-rect.rect.width - 10, rect.anchoredPosition.y), moveDuration)

            );

        // Destruction is timed to the end of all three moves.
        Destroy(gameObject, moveDuration + startDienTime + waitTime);

    }

    public void SetDiamondImg()
    {
        bgImg_.gameObject.SetActive(true);
    }
}
