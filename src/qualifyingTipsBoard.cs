/*
 * A popup that shows the cost of one extra challenge and, when confirmed, runs a purchase request
 * as a coroutine. On success it saves the result to memory and reloads QualifyingBoard. On either
 * outcome it destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class QualifyingTipsBoard : CCMaskBehaviour {
    [SerializeField]
    protected Button confirmBtn;
    [SerializeField]
    protected Text content;
    private Transform parent_;
    void Start() {
        confirmBtn.onClick.AddListener(confirmClick);
    }

    public void load(int num, bool isRankbtn) {
        // Cost doubles with num, starting at 10: num 0 gives 10, num 6 gives 640, and num 7 gives
        // 1280, which is capped to 1000.
        float price = 10 * Mathf.Pow(2, num);
        if (price >= 1000) {
            price = 1000;
        }
        string contentStr = "";
        if (isRankbtn) {
            contentStr = string.Format(l.localize("挑战次数不足，是否花费\n{0}钻石增加一次挑战?"), price);
        }
        else {
            contentStr = string.Format(l.localize("是否花费{0}钻石增加一次挑战?"), price);
        }
        content.text = contentStr;
    }

    void confirmClick() {
        StartCoroutine(click());
    }

    IEnumerator click() {
        BuyQualifyTime buyQuarlifyTime = new BuyQualifyTime();
        // Waits until the sync finishes before hasServerError is read.
        yield return StartCoroutine(buyQuarlifyTime.sync());
        if (buyQuarlifyTime.hasServerError) {
            // On error the board just closes, without updating memory or the qualifying board.
            UnityEngine.Object.DestroyObject(gameObject);
            yield break;
        }
        else {
            buyQuarlifyTime.syncToMemory();
            QualifyingBoard.Instance.isupdate = false;
            QualifyingBoard.Instance.LoadInfo();
            UnityEngine.Object.DestroyObject(gameObject);
        }
    }
}
