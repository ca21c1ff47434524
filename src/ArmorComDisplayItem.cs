/*
 * Adds a name label and two markers to the debris entry; setSelect and setNext each show one
 * marker and hide the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorComDisplayItem : ArmorDebrisDisplayItem {
  [SerializeField]
  protected RectTransform selectedTrans_;
  [SerializeField]
  protected RectTransform nextTrans_;
  [SerializeField]
  protected Text nameText_;

  public override void loadData(Item item) {
    base.loadData(item);
    // The base call sets the sprites first, then the label shows the item's name.
    nameText_.text = item.name;
  }
  public void setSelect() {
    selectedTrans_.gameObject.SetActive(true);
    nextTrans_.gameObject.SetActive(false);
  }
  public void setNext() {
    selectedTrans_.gameObject.SetActive(false);
    nextTrans_.gameObject.SetActive(true);
  }
}
