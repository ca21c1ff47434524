/*
 * Guide step 1602: on tap it sends SyncClick to the BtnBaller found under the parent, closes guide
 * 1602 and closes itself.
 */
using System.Collections;

public class GuideSpeakBallerLevelUp2 : GuideStep
{
    protected override void Awake()
    {
        guideId = 1602;
        base.Awake();
    }

    protected override IEnumerator OnHandPosClick()
    {
        // SendMessage needs a method named SyncClick on that BtnBaller object.
        transform.parent.GetComponentInChildren<BtnBaller>().SendMessage("SyncClick");
        GM.current.playerClub.closeGuide(1602);
        UIExtend.CCClose(transform);
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
