/*
 * Fills an item reward slot's three images from the item's type, resource id and quality id. When
 * the object also has a Button, a click plays the button sound. Subclasses can override loadData
 * and click to extend this.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具奖励显示
/// </summary>
public class PRIVORAItemDisplayItem : MonoBehaviour {
    [SerializeField]
    protected Image debris_;
    [SerializeField]
    protected Image color_;
    [SerializeField]
    protected Image avatar_;
    void Start() {
        var btn = GetComponent<Button>();
        if (btn != null)
            btn.onClick.AddListener(click);
    }
    public virtual void loadData(PRIVORAItem item) {
        avatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        color_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
        debris_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
        // The debris overlay shows only for armor debris, design-scroll debris and card soul
        // stones. Every other type hides it, though its sprite is still set from the quality id.
        debris_.gameObject.SetActive(item.type == PRIVORAClassType.PRIVORAArmorDebris || item.type == PRIVORAClassType.PRIVORADesignScrollDebris || item.type == PRIVORAClassType.PRIVORACardSoulStone);
    }
    protected virtual void click() {
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    public Image getAvatar() {
        return avatar_;
    }

}
