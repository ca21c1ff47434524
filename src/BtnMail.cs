/*
 * Opens the mail board on click and shows a red dot from the global mail flag, which it clears.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnMail : CCButtonClickBehaviour
{
    [SerializeField]
    private Image redImage;

    protected override IEnumerator SyncClick()
    {
        // The board opens only while needGuide(204) returns true; otherwise the click does
        // nothing.
        if (!GM.current.playerClub.needGuide(204)) yield break;
        CMM.current.ui.showScale<SysMailBoard>();
        yield return new WaitForEndOfFrame();
    }

    void Update()
    {
        if (CCGlobalVariable.notifyMail)
        {
            redImage.gameObject.SetActive(true);
            CCGlobalVariable.notifyMail = false;
        }
    }

    void OnEnable()
    {
        redImage.gameObject.SetActive(false); //因为是单例界面 所以不能每次打开都要加载，所以才用了以下的这个东西的

    }
}
