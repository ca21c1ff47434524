/*
 * On a click, guide step 5142 marks itself closed and syncs guides 5140, 5141 and 5142 with the
 * server. It then stores the result, sends startClick to the first leagueRaceTableItem under the
 * parent and closes this view.
 */
using GFDataCenter;
public class GuideStep5_142 : GuideStep
{
    // Use this for initialization
    protected override void Awake()
    {
        guideId = 5142;
        base.Awake();
	}

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(5142);

        GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper();
        guideWrapper.guideIds = "5140,5141,5142";
        yield return StartCoroutine(guideWrapper.sync());
        // A server error stops here, so the view stays open.
        if (guideWrapper.hasServerError)
        {
            yield break;
        }
        guideWrapper.syncToMemory();

        transform.parent.GetComponentsInChildren<leagueRaceTableItem>()[0].SendMessage("startClick");
        UIExtend.CCClose(transform, true);
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
