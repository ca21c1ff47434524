/*
 * Coach button: a click closes guide step 200 and opens the coach board. The red dot is shown
 * while the club's new-coach red-point state is set, and that state is checked each time the
 * button is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//教练按钮
public class PRIVORABtnCoach : PRIVORAButtonClickBehaviour, IDFCRedPoint
{
    [SerializeField]
    private Image redImage;

	[SerializeField] private GameObject GuideFx;

	//关闭引导后打开教练面板
	protected override IEnumerator SyncClick()
    {
		DFCGM.current.PRIVORAPlayerClub.closeGuide(200);
        CMM.current.ui.showScale<PRIVORACoachBoard>("Prefabs/UI/Coach/");

	    yield return new WaitForEndOfFrame();
	}
    private void OnEnable()
    {
        ShowRedPoint();
    }

    public void ShowRedPoint(bool fromServer = false)
    {
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.NEW_CLUB_COACH))
        {
            // The active state is changed only when it differs from the wanted state, so repeated
            // checks cause no redundant SetActive calls.
            if (!redImage.gameObject.activeSelf)
                redImage.gameObject.SetActive(true);
        }
        else
        {
            if (redImage.gameObject.activeSelf)
                redImage.gameObject.SetActive(false);
        }
    }
}
