/// <summary>
/// Awake sets guideId 5140. A click marks that guide closed, sends SyncClick to the BtnLeagueCup
/// under the parent and closes this view.
/// </summary>
public class GuideStep5_140 : GuideStep
{
	// Use this for initialization
	protected override void Awake ()
    {
        guideId = 5140;
        base.Awake();
	}

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(5140);
        transform.parent.GetComponentInChildren<BtnLeagueCup>().SendMessage("SyncClick");
        UIExtend.CCClose(transform, true);
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
