/*
 * After one frame, lays out a three-column grid with one entry per SignClock record matching the
 * player club's entry month. It then stretches this content rect to fit the grid and sets the
 * scrollbar to 1. Each entry gets a SignItem, and nothing is built without a player club.
 */
using UnityEngine;
using System.Collections;

public class Footballer_TrainingListController : MonoBehaviour {
  IEnumerator Start() {
    yield return new WaitForEndOfFrame();
    if(GM.current.playerClub == null) {
      yield break;
    }
    SignClock[] clocks = CCEntityFactory.createBySource<SignClock>();
    GameObject prefabObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/CardBagItem");
    RectTransform contentRectTrans = GetComponent<RectTransform>();

    int matchMonth = GM.current.playerClub.enterGameTime.Month;

    int column= 3;
    Vector2 beginPosition = new Vector2(74.8f, -52.6f);
    float height = 0;

    int index = 0;
    for(int i = 0, len = clocks.Length;i < len;i++) {
      // Keeps only records whose id divided by 100 equals the month, for example id 1207 in month
      // 12.
      if(clocks[i].id / 100 != matchMonth) {
        continue;
      }
      GameObject dayItem = Object.Instantiate(prefabObj);
      dayItem.name = "day_" + (index + 1);
      dayItem.transform.SetParent(transform, false);
      dayItem.AddComponent<SignItem>();

      RectTransform rectTrans = dayItem.GetComponent<RectTransform>();
      // Example: index 4 lands in column 1, row 1, at x = 74.8 + width*1.04 and y = -52.6 -
      // height*1.1.
      rectTrans.anchoredPosition = beginPosition +
        new Vector2((index % column) * rectTrans.sizeDelta.x * 1.04f,
                    -(index / column) * rectTrans.sizeDelta.y * 1.1f);
      // Rows descend from -52.6, so the absolute y of the latest entry tracks the grid depth so
      // far.
      height = Mathf.Abs(rectTrans.anchoredPosition.y);
      index++;
    }

    height += 80f;
    UnityEngine.UI.Scrollbar sb = transform.parent.parent.GetComponentInChildren<UnityEngine.UI.Scrollbar>();
    contentRectTrans.sizeDelta = new Vector2(contentRectTrans.sizeDelta.x, height);
    sb.value = 1f;
  }

  void Update() {
  }
}
