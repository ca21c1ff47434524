/*
 * Base display entry that sets an item's avatar, quality colour and debris backing from UI
 * sprites. It hooks the object's Button, if there is one, to a virtual click handler that
 * subclasses override. The five star images can show an armor's enchantment: how many are visible
 * depends on quality, and which are white rather than black depends on level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorDisplayItem : MonoBehaviour {
  [SerializeField]
  protected Image debris_;
  [SerializeField]
  protected Image color_;
  [SerializeField]
  protected Image avatar_;
  [SerializeField]
  protected Image star0_;
  [SerializeField]
  protected Image star1_;
  [SerializeField]
  protected Image star2_;
  [SerializeField]
  protected Image star3_;
  [SerializeField]
  protected Image star4_;

  /// <summary>
  /// The listener is attached only when a Button sits on the same object; without one, click never
  /// runs from input.
  /// </summary>
  void Start() {
    Button button = GetComponent<Button>();
    if (button != null) {
      button.onClick.AddListener(click);
    }
  }
  /// <summary>
  /// Routes the armor through the virtual loadData, so a subclass override still applies.
  /// </summary>
  public void loadDataArmor(Armor armor_) {
    loadData(armor_);
  }
  /// <summary>
  /// The avatar is looked up by item type and resource id; both colour images are looked up by
  /// quality id.
  /// </summary>
  public virtual void loadData(Item item) {
    avatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
    color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
    debris_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
    // The debris backing shows only for ArmorDebris, DesignScrollDebris and CardSoulStone items;
    // every other type hides it.
    debris_.gameObject.SetActive(item.type == ClassType.ArmorDebris || item.type == ClassType.DesignScrollDebris || item.type == ClassType.CardSoulStone);
  }
  /// <summary>
  /// Quality 2 shows one star, quality 3 shows three and quality 4 shows five; stars beyond that
  /// count are hidden.
  /// </summary>
  void showStarts(Armor armor) {
    if(armor.enchantmentTypeId != 0) {
      // The single star is white only at level 1; it is black otherwise.
      if(armor.qualityId == 2) {
        if (armor.enchantment.level == 1) {
          star0_.color = Color.white;
        }
        else {
          star0_.color = Color.black;
        }
        star0_.gameObject.SetActive(true);
        star1_.gameObject.SetActive(false);
        star2_.gameObject.SetActive(false);
        star3_.gameObject.SetActive(false);
        star4_.gameObject.SetActive(false);
      } else if(armor.qualityId == 3) {
        if (armor.enchantment.level == 1) {
          star0_.color = Color.white;
          star1_.color = Color.black;
          star2_.color = Color.black;
        }
        else if (armor.enchantment.level == 2) {
          star0_.color = Color.white;
          star1_.color = Color.white;
          star2_.color = Color.black;
        }
        else if(armor.enchantment.level == 3) {
          star0_.color = Color.white;
          star1_.color = Color.white;
          star2_.color = Color.white;
        }
        else {
          star0_.color = Color.black;
          star1_.color = Color.black;
          star2_.color = Color.black;
        }
        star0_.gameObject.SetActive(true);
        star1_.gameObject.SetActive(true);
        star2_.gameObject.SetActive(true);
        star3_.gameObject.SetActive(false);
        star4_.gameObject.SetActive(false);
      } else if(armor.qualityId == 4) {
        if (armor.enchantment.level == 1) {
          star0_.color = Color.white;
          star1_.color = Color.black;
          star2_.color = Color.black;
          star3_.color = Color.black;
          star4_.color = Color.black;
        }
        else if (armor.enchantment.level == 2) {
          star0_.color = Color.white;
          star1_.color = Color.white;
          star2_.color = Color.black;
          star3_.color = Color.black;
          star4_.color = Color.black;
        }
        else if (armor.enchantment.level == 3) {
          star0_.color = Color.white;
          star1_.color = Color.white;
          star2_.color = Color.white;
          star3_.color = Color.black;
          star4_.color = Color.black;
        }
        else if (armor.enchantment.level == 4) {
          star0_.color = Color.white;
          star1_.color = Color.white;
          star2_.color = Color.white;
          star3_.color = Color.white;
          star4_.color = Color.black;
        }
        else if(armor.enchantment.level == 5) {
          star0_.color = Color.white;
          star1_.color = Color.white;
          star2_.color = Color.white;
          star3_.color = Color.white;
          star4_.color = Color.white;
        }
        else {
          star0_.color = Color.black;
          star1_.color = Color.black;
          star2_.color = Color.black;
          star3_.color = Color.black;
          star4_.color = Color.black;
        }
        star0_.gameObject.SetActive(true);
        star1_.gameObject.SetActive(true);
        star2_.gameObject.SetActive(true);
        star3_.gameObject.SetActive(true);
        star4_.gameObject.SetActive(true);
      } else {
        star0_.gameObject.SetActive(false);
        star1_.gameObject.SetActive(false);
        star2_.gameObject.SetActive(false);
        star3_.gameObject.SetActive(false);
        star4_.gameObject.SetActive(false);
      }
    } else {
      star0_.gameObject.SetActive(false);
      star1_.gameObject.SetActive(false);
      star2_.gameObject.SetActive(false);
      star3_.gameObject.SetActive(false);
      star4_.gameObject.SetActive(false);
    }
  }
  /// <summary>
  /// The base click only plays the button sound; ArmorDebrisDisplayItem overrides it to also queue
  /// its node.
  /// </summary>
  protected virtual void click() {
    CMM.current.playSoundEffect("Audio/hitButton");
  }
  public Image getAvatar() {
    return avatar_;
  }
}
