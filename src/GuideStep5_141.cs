/*
 * Guide step 5141 marks itself closed on a click, then picks a route by the time the player
 * entered the game. On Monday early hours it syncs guides 5140 to 5142 and opens
 * GuideCommunitySpeak with 5150 and 5151. At any other time it sends startClick to the
 * LeagueMatchPage.
 */
using GFDataCenter;
public class GuideStep5_141 : GuideStep
{
	// Use this for initialization
	protected override void Awake ()
    {
        guideId = 5141;
        base.Awake();
	}

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(5141);

        //周一凌晨4点之前播放新剧情
        if (GM.current.playerClub.enterGameTime.DayOfWeek == System.DayOfWeek.Monday && GM.current.playerClub.enterGameTime.Hour <= 4)
        {
            GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper();
            guideWrapper.guideIds = "5140,5141,5142";
            yield return StartCoroutine(guideWrapper.sync());
            // A server error ends the coroutine here and leaves this view open.
            if (guideWrapper.hasServerError)
            {
                yield break;
            }
            guideWrapper.syncToMemory();

            UIExtend.CCClose(transform, true);
            CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[] { 5150, 5151});
        }
        else
        {
            transform.parent.GetComponentInChildren<LeagueMatchPage>().SendMessage("startClick");
            UIExtend.CCClose(transform, true);
        }

        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
