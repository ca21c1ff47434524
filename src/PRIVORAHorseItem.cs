/*
 * One scrolling banner. display shows it on top of its siblings and starts a coroutine that slides
 * the text in from the right, holds it, slides it out to the left and then destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAHorseItem : MonoBehaviour {

    [SerializeField]
    private Text text_;

    private void Awake() {
    }

    public void display(string text) {
        gameObject.SetActive(true);
		transform.SetAsLastSibling();
        StartCoroutine(i_display(text));
    }

    private IEnumerator i_display(string text) {
        if (text != null) {
            RectTransform rect = text_.transform as RectTransform;
            RectTransform parentRect = text_.transform.parent as RectTransform;
            text_.text = text;
            // The text starts just past the parent's right edge, because x equals the parent's
            // width.
            rect.anchoredPosition = new Vector2(parentRect.rect.width, rect.anchoredPosition.y);

            yield return new WaitForEndOfFrame();

            // Scroll-out speed is 70 units per second over the text width plus a 10-unit margin.
            float moveTime1 = (rect.rect.width + 10) / 70;

            // distance is used as the slide-in duration in seconds.
            float distance = 3;
            float delayTime = 1;
            CCFiniteTimeAction[] actions = new CCFiniteTimeAction[] {
                new CCMoveToAP(new Vector2(10, rect.anchoredPosition.y), distance),
                new CCDelayTime(delayTime),
                new CCMoveToAP(new Vector2(-rect.rect.width - 10, rect.anchoredPosition.y), moveTime1)
            };
            TransformExtend.runActions(rect, actions);

            // Destroyed when all steps end: 5 + 3 + 1 = 9 s for width 340. PRIVORAHorseBoard waits on
            // this.
            Destroy(gameObject, moveTime1 + distance + delayTime);

            rect = null;
        }
    }

    public void SetDiamondImg() {
    }
}
