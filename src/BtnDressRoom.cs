/*
 * Dressing-room button that opens the GengYiShi board and shows a red dot when new girl or boy
 * clothes are flagged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnDressRoom : CCButtonClickBehaviour {

    [SerializeField] private Image redImage;

    /// <summary>
    /// The flags are checked only on enable, so flags set while the button is active show up the
    /// next time it is enabled.
    /// </summary>
    private void OnEnable()
    {
        if (CCGlobalVariable.hasNewGirlCloths_ || CCGlobalVariable.hasNewBoyCloths_)
        {
            if (!redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(true);
            }
        }
        else
        {
            if (redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(false);
            }
        }
    }
    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.show<GengYiShi>();
        yield return new WaitForEndOfFrame();
    }
}
