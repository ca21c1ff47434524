/*
 * Mail button that opens the system mail board when clicked and mirrors the club's red-point
 * flags. The red badge shows while either the new-mail flag or the new-opinion flag is set, and
 * the Animator runs only while the mail-received flag is set. ShowRedPoint runs on every enable
 * and can be called again from elsewhere.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABtnMail : PRIVORAButtonClickBehaviour, IDFCRedPoint
{
    [SerializeField] private Image redImage;
    [SerializeField] private Animator fx;

    protected override IEnumerator SyncClick()
    {
        
        CMM.current.ui.showScale<PRIVORASysMailBoard>("Prefabs/UI/Mail/");
        yield return new WaitForEndOfFrame();
    }

    private void OnEnable()
    {
        ShowRedPoint();
    }


    public void ShowRedPoint(bool fromServer = false)
    {
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.MAIL_NEW) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.OpinionNew))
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

        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.MAIL_Recive_NEW))
        {
            if (!fx.enabled)
            {
                fx.enabled = true;
            }
        }
        else
        {
            if (fx.enabled)
            {
                fx.enabled = false;
            }
            // Disabling the Animator does not undo the rotation it last applied, so the icon is
            // set back to zero rotation here.
            fx.transform.localEulerAngles = Vector3.zero;
        }
    }
}
