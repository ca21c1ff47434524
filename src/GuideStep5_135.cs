/// <summary>
/// A hand-position click marks guide 5135 closed, sends SyncClick to the BtnLineup found under the
/// parent, then closes this view. Awake sets guideId to 501.
/// </summary>
public class GuideStep5_135 : GuideStep
{
	// Use this for initialization
	protected override void Awake () {
        guideId = 501;
        base.Awake();
	}

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(5135);
        transform.parent.GetComponentInChildren<BtnLineup>().SendMessage("SyncClick");
        UIExtend.CCClose(transform, true);
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
