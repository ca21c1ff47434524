/*
 * A selectable item cell for an exp card board. loadData fills in the quality frame, the icon, the
 * debris overlay, the count and the name. A click plays a sound and asks the board to show the
 * item's introduction. Every frame, Update switches the highlight effect on or off by comparing
 * the board's current item with this one by reference.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 道具道典经验
/// </summary>
public class ItemBagExpItem : MonoBehaviour {

    [SerializeField]
    protected Image qualityAvatar_; //品质外框图片
    [SerializeField]
    protected Image itemAvatar_;    //物品图片
    [SerializeField]
    protected Image debirsAvatar_;  //物品碎片图片
    [SerializeField]
    protected Image soulStoneAvatar_;   //灵魂石节点
    [SerializeField]
    protected Text count_;          //个数
    [SerializeField]
    protected Button ItemButton_;   //按钮
    [SerializeField]
    protected Text nameText_;       //物品name
    [SerializeField]
    protected GameObject needFX;        //特效

    protected Item item_;
    public BallerExpCardBoard boardParent;
   
    private void Awake() {
        // Registered in Awake so the button works before or without any loadData call.
        ItemButton_.onClick.AddListener(click);
    }

    public void loadData(Item item,BallerExpCardBoard  boardParent) {
        item_ = item;
        this.boardParent = boardParent;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
        // For example, a number of 12 shows "X12".
        count_.text = "X" + item_.number.ToString();
        // The four debris-like types show the debris overlay, and only CardSoulStone also turns on
        // the soul-stone node. For the other three types that node is left as it was.
        switch (item_.type) {
            case ClassType.ArmorDebris:
            case ClassType.CardSoulStone:
            case ClassType.ConsumeItemDebris:
            case ClassType.DesignScrollDebris:
                debirsAvatar_.gameObject.SetActive(true);
                if (item_.type == ClassType.CardSoulStone) {
                    soulStoneAvatar_.gameObject.SetActive(true);                      
                }
                break;
            default:
                debirsAvatar_.gameObject.SetActive(false);
                soulStoneAvatar_.gameObject.SetActive(false);
                break;
        }
        nameText_.text = item.name;
    }

    /// <summary>
    /// 选中道具
    /// </summary>
    private void Update() {
        if (boardParent != null && item_!=null) {
            // Reference equality: an equal but distinct Item instance does not light the effect.
            if (boardParent.item_ == item_) {     
                if (needFX != null) {
                    needFX.SetActive(true);
                }
            }else if (needFX != null) {
                needFX.SetActive(false);
            }
        }
    }

    protected void click() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnItemClick());
    }

    protected System.Collections.IEnumerator OnItemClick() {
        // Without a loaded item, a click only plays the sound.
        if (item_ == null) {
            yield break;
        }

        boardParent.showIntroduce(item_);
        yield return new WaitForEndOfFrame();
    }
}
