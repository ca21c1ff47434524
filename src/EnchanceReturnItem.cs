/*
 * Displays one returned item as an icon, a quality frame and an "x"-prefixed count. Its button
 * opens a CommonTip for the stored item.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class EnchanceReturnItem : MonoBehaviour {
    [SerializeField]
    protected Image icon_;
    [SerializeField]
    protected Text numText_;
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Button tip_;
    private Item item_;
    private void Start()
    {
        tip_.onClick.AddListener(tipClick);
    }
    public void loadData(Item item,int number)
    {
        item_ = item;
        // The icon always comes from the ConsumeItem category keyed by item id, not by a resource
        // id.
        icon_.sprite = CMM.current.ui.createSprite(ClassType.ConsumeItem, item.id);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        numText_.text = "x" + number;
    }

    protected void tipClick()
    {
        StartCoroutine(OnTipClick());
    }

    //添加点击效果
    protected IEnumerator OnTipClick()
    {
        if (item_ == null)
        {
            yield break;
        }
        //显示
        CMM.current.ui.show<CommonTip>().loadData(this.item_.type, this.item_.id);
        CMM.current.playSoundEffect("Audio/hitButton");
        yield break;
    }
}
