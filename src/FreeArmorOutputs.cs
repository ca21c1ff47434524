/*
 * Shows an item's end-of-chain drops: the values "outCome1" to "outCome3" fill the first three
 * children of outcomes_, but only when they are career-stage drops, and a text line is shown
 * instead when none of them qualify. The panel reloads from the last loaded item when the player
 * club raises an event and when it is re-enabled with the club flag set. The listener added in
 * Start is removed in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 仅显示产出内容的面板
/// </summary>
public class FreeArmorOutputs : MonoBehaviour {

    [SerializeField]
    private ArmorDebrisDisplayItem currentArmorDisplayItem_;    //存储着单件装备的最终结果
    [SerializeField]
    private RectTransform outcomes_;        //存储着所有产出物品的父级
    [SerializeField]
    private Button debugGetButton_;         //DEBUG开关
    [SerializeField]
    private Text debrisText_;               //碎片总数
    [SerializeField]
    private Text otherOutcome_;             //其他产处描述

    private Item item_;

    private void Start() {
        debugGetButton_.onClick.AddListener(debugClick);
        if (GM.current.playerClub != null) {
            GM.current.playerClub.addEventListener(reload);
        }
    }

    private void OnDestroy() {
        if (GM.IsAlive && GM.current.playerClub != null) {
            GM.current.playerClub.removeEventListener(reload);
        }
    }

    private void OnEnable() {
        // Reloads on enable only if an item was loaded earlier and the club flag is set; otherwise
        // the panel keeps what it showed before.
        if (item_ != null && GM.current.playerClub.flagOfEliteEnterGame) {
            reload();
        }
    }

    private void reload() {
        loadData(item_);
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    /// <param name="item">道具</param>
    public void loadData(Item item) {
        item_ = item;
        bool anyCareerOutcome = false;
        // Key "outCome"+i is paired with child i-1, so outcomes_ needs at least three children.
        for (int i = 1; i <= 3; i++) {
            OutCome oc = item.getValue<OutCome>("outCome"+i);     //读取产出道具
            ItemOutCome ioc = outcomes_.GetChild(i - 1).GetComponent<ItemOutCome>();
            // A slot is shown only when its outcome exists, its type is CareerSmall or
            // HardCareerSmall, and careerSmall is set; any other outcome hides that slot.
            if(oc!=null && (oc.levelType == OutComeType.CareerSmall || oc.levelType == OutComeType.HardCareerSmall) && oc.careerSmall != null){
                anyCareerOutcome = true;
                ioc.gameObject.SetActive(true);
                ioc.loadData(oc);
            }else{
                ioc.gameObject.SetActive(false);
            }
        }
        if (anyCareerOutcome) {
            otherOutcome_.gameObject.SetActive(false);
        }else {         //其他产出(暂无掉落)
            otherOutcome_.gameObject.SetActive(true);
            if (item.outCome1 != null) {
                otherOutcome_.text = item.outCome1.memo;
            }else {
                otherOutcome_.text = l.localize("暂无掉落");
            }
        }

        // Writes the item id in brackets into the button's second child; for example, id 1001
        // shows "[1001]".
        debugGetButton_.transform.GetChild(1).GetComponent<Text>().text = String.Format("[{0}]", item_.id);
    }

    private void debugClick() {
    }
}
