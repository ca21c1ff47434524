/*
 * Confirm dialog for item bags that adds nothing to BagItemConfirm.
 */
using UnityEngine;

public class ItemBagItemConfirm: BagItemConfirm {

}
