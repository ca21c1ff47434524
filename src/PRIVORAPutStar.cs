/*
 * Lays out a given number of this object's children as a centred row and grows the object from
 * zero scale. It then sends each child in turn to the target's position with a spin, a move and a
 * shrink. init must run first because it computes the target point and fills the list that move
 * walks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/*
 * 在实例化物体时调用init()方法，传递进来参数值，表示要投币的枚数
 * 实例化的物体要重置到初始状态
 * 开始和目标坐标为参数配置
 */

public class PRIVORAPutStar : MonoBehaviour {

    [SerializeField]
    private Transform target;

    private List<Transform> temps = new List<Transform>();
    private Vector2 screenpos;
    private Vector2 Targetpos;
    private Canvas canvas;
    public void init(int number)
    {
        if (number <= 0)
        {
            return;
        }
        canvas = GetComponentInParent<Canvas>();
        // The target's world position is projected to the screen through the canvas camera, then
        // converted into this RectTransform's local space.
        screenpos = canvas.worldCamera.WorldToScreenPoint(target.position);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), screenpos, canvas.worldCamera, out Targetpos);
        transform.localScale = Vector3.zero;

        bool isOdd = true;
        if (number % 2 == 0)
        {
            isOdd = false;
        }
        int index = -1;
        for (int i = 0; i < number; i++)
        {
            // GetChild needs at least number children under this object.
            temps.Add(transform.GetChild(i));
            temps[i].gameObject.SetActive(true);
            if (isOdd)
            {
                // With an odd count the row is centred on a child at zero: for 3, i = 0, 1, 2
                // gives x = 0, 50, -50.
                temps[i].GetComponent<RectTransform>().anchoredPosition = new Vector2((i + 1) / 2 * 50 * index, 0);                
            }
            else
            {
                // With an even count there is no child at zero: for 4, i = 0 to 3 gives x = -25,
                // 25, -75, 75.
                temps[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(index * 25 + i / 2 * 50 * index , 0);
            }

            index *= -1;
        }

        StartCoroutine(move());
    }

    IEnumerator move()
    {
        transform.runAction(new CCScaleTo(Vector3.one, 1));
        WaitForSeconds waitTime = new WaitForSeconds(0.3f);
        yield return waitTime;
        for (int i = 0; i < temps.Count; i++)
        {
            RectTransform rect = temps[i].GetComponent<RectTransform>();
            rect.anchorMax = Vector2.one * 0.5f;
            rect.anchorMin = Vector2.one * 0.5f;
            temps[i].runAction(new CCSequence(new CCRotateTo(new Vector3(0, 360,0), 0.5f),
                                              new CCMoveToAP(Targetpos, 0.3f),
                                              new CCScaleTo(Vector3.zero, 0.3f)));
            // Each child starts its flight 0.3 seconds after the previous one.
            yield return waitTime;
        }
    }
}
