/*
 * Item subclass whose constructor sets its type to PRIVORAFetterLevelUpDebris.
 */
using UnityEngine;
using LitJson;

public class PRIVORAFetterLevelUpDebris : PRIVORAItem {
    public PRIVORAFetterLevelUpDebris() {
        this.type = PRIVORAClassType.PRIVORAFetterLevelUpDebris;
    }
}
