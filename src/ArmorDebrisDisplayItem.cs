/*
 * Fills an entry from a tree node: the node's item sprites, plus an owned/required count that
 * turns red when short. A click sends that node to the enclosing ArmorOutputBoard's queue.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorDebrisDisplayItem : ArmorDisplayItem {
  [SerializeField]
  protected Text countText_;
  public ItemComTree ct_;

  public void loadData(ItemComTree ct) {
    ct_ = ct;
    Item item = ct.getItem();
    loadData(item);
    if (countText_ != null) {
      int number = ct.getOwnItemNumber();
      // Example: owning 3 of 5 shows a red "3" before "/5"; owning 5 or more shows plain text.
      if (number >= ct.itemNumber) {
        countText_.text = string.Format("{0}/{1}", number, ct.itemNumber);
      }
      else {
        countText_.text = string.Format("<color=#cc0000>{0}</color>/{1}", number, ct.itemNumber);
      }
    }
  }
  protected override void click() {
    CMM.current.playSoundEffect("Audio/hitButton");
    transform.CCFindInParents<ArmorOutputBoard>().setComQueue(ct_);
  }
}
