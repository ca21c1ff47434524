/*
 * Button cell that opens the StorePopup board on click and then waits for the end of the frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StoreItem : CCButtonClickBehaviour
{
    [SerializeField] protected Image itemAvatar_;

    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.show<StorePopup>();
        yield return new WaitForEndOfFrame();
    }
    
}
