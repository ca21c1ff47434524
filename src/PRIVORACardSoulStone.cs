/*
 * Item subclass whose constructor sets its type to PRIVORACardSoulStone.
 */
using UnityEngine;
using LitJson;

public class PRIVORACardSoulStone : PRIVORAItem {
    public PRIVORACardSoulStone() {
        this.type = PRIVORAClassType.PRIVORACardSoulStone;
    }
}
