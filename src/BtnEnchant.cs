/*
 * Enchant button: a click resets the last-shown board record, then opens the enchant board through
 * showScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnEnchant : CCButtonClickBehaviour
{

    protected override IEnumerator SyncClick()
    {
        GM.current.resetLastShowBoard();
        CMM.current.ui.showScale<EnchantBoard>();
        yield return new WaitForEndOfFrame();
    }
}
