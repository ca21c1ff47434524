/*
 * Detail panel for one owned trophy record. It shows the count, name, most recent date, per-copy
 * score and total score. When allowed, it shows a button that asks for confirmation, then sends
 * the trophy's typeId to the server as the player's cup icon and closes the panel on success.
 */
using System.Collections;
using UnityEngine.UI;

public class HonorRoomShowItem : CCMaskBehaviour
{
    [UnityEngine.SerializeField]
    private Text countText_;
    [UnityEngine.SerializeField]
    private Text scoresText_;
    [UnityEngine.SerializeField]
    private Text scoresOneText_;
    [UnityEngine.SerializeField]
    private Text matchText_;
    [UnityEngine.SerializeField]
    private Text timeText_;
    [UnityEngine.SerializeField]
    private Button setBtn_;

    private int cupId_;

    private void Start()
    {
        this.setBtn_.onClick.AddListener(this.setClick);
    }

    public void onload(AsyncHonorRoom asyncHonorRoom, bool canClick)
    {
        // The typeId is kept for IESetClick, which sends it as the cup icon id.
        cupId_ = asyncHonorRoom.typeId;
        this.countText_.text = asyncHonorRoom.number.ToString();
        this.matchText_.text = asyncHonorRoom.honorRoomTabs.name;
        // Month and day are written without zero padding.
        this.timeText_.text = string.Format("最近获得{0}-{1}-{2}", asyncHonorRoom.time.Year, asyncHonorRoom.time.Month, asyncHonorRoom.time.Day);
        // Total score is the per-copy score times the count; for example, score 10 with 3 copies
        // shows 30.
        this.scoresText_.text = (asyncHonorRoom.honorRoomTabs.score * asyncHonorRoom.number).ToString();
        this.scoresOneText_.text = asyncHonorRoom.honorRoomTabs.score.ToString();
        this.setBtn_.gameObject.SetActive(canClick);
    }

    private void setClick()
    {
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你确定要将此奖杯设置在个人名片页吗?"), new object[0]), "").OnConfirm = delegate()
        {
            base.StartCoroutine(this.IESetClick());
        };
    }

    private IEnumerator IESetClick() {
        setHonorCupIconWrapper wrap = new setHonorCupIconWrapper();
        wrap.cupIconId = cupId_;
        yield return StartCoroutine(wrap.sync());
        // On a server error the panel stays open.
        if (wrap.hasServerError)
            yield break;
        wrap.syncToMemory();
        UIExtend.CCClose(transform, true);
    }

}
