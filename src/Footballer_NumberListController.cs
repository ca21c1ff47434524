/*
 * After one frame, lays out a four-column grid with one entry per SignClock record matching the
 * player club's entry month. It then stretches this content rect to the grid's depth and sets the
 * scrollbar to 1. Each entry gets a SignItem, and nothing is built without a player club.
 */
using UnityEngine;
using System.Collections;

public class Footballer_NumberListController : MonoBehaviour {
  IEnumerator Start() {
    yield return new WaitForEndOfFrame();
    if(GM.current.playerClub == null) {
      yield break;
    }
    SignClock[] clocks = CCEntityFactory.createBySource<SignClock>();
    GameObject prefabObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/Footballer_NumberItem");
    RectTransform contentRectTrans = GetComponent<RectTransform>();

    int matchMonth = GM.current.playerClub.enterGameTime.Month;

    int column= 4;
    Vector2 beginPosition = new Vector2(-155f, 162f);
    float height = 0;

    int index = 0;
    for(int i = 0, len = clocks.Length;i < len;i++) {
      // Integer division: id 305 gives 3, so that record is kept only when the month is 3.
      if(clocks[i].id / 100 != matchMonth) {
        continue;
      }
      GameObject dayItem = Object.Instantiate(prefabObj);
      dayItem.name = "day_" + (index + 1);
      dayItem.transform.SetParent(transform, false);
      dayItem.AddComponent<SignItem>();

      RectTransform rectTrans = dayItem.GetComponent<RectTransform>();
      // Example: index 5 lands in column 1, row 1, which is one width plus 1% right and one height
      // plus 2% down from the start.
      rectTrans.anchoredPosition = beginPosition +
        new Vector2((index % column) * rectTrans.sizeDelta.x * 1.01f,
                    -(index / column) * rectTrans.sizeDelta.y * 1.02f);
      // Each entry sits lower than or level with the one before it, so the last y gives the grid's
      // depth.
      height = Mathf.Abs(rectTrans.anchoredPosition.y);
      index++;
    }

    // Adds 80 units of padding below the last row.
    height += 80f;
    UnityEngine.UI.Scrollbar sb = transform.parent.parent.GetComponentInChildren<UnityEngine.UI.Scrollbar>();
    contentRectTrans.sizeDelta = new Vector2(contentRectTrans.sizeDelta.x, height);
    sb.value = 1f;
  }

  void Update() {
  }
}
