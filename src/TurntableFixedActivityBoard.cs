/// <summary>
/// Shows the fixed-turntable activity's time window and opens TurntableFixedGradeBoard when the
/// button is pressed. Start wires the button and calls onLoad. onLoad runs a coroutine that
/// requests activity 23 from the server, stores the result and writes the start and end times into
/// timeText_.
/// </summary>
public class TurntableFixedActivityBoard : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Text timeText_;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Button gotoBtn_;
	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23583))
		{
			IFix.WrappersManagerImpl.GetPatch(23583).__Gen_Wrap_2(this);
			return;
		}
		gotoBtn_.onClick.AddListener(gotoClick);
		onLoad();
	}
	public void onLoad()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23585))
		{
			IFix.WrappersManagerImpl.GetPatch(23585).__Gen_Wrap_2(this);
			return;
		}
		StartCoroutine(received());
	}
	private System.Collections.IEnumerator received()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23586))
		{
			// A registered patch supplies its own enumerator in place of receivedRoutine.
			return IFix.WrappersManagerImpl.GetPatch(23586).__Gen_Wrap_11(this);
		}
		return receivedRoutine();
	}
	private System.Collections.IEnumerator receivedRoutine()
	{
		getFixedTurntableActivityInfoWrapper wrapper = new getFixedTurntableActivityInfoWrapper();
		wrapper.activityId = 23;
		// Waits for the request to finish. On a server error nothing is stored and timeText_ keeps
		// its old text.
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
		timeText_.text = string.Format("{0}至{1}", wrapper.startTime, wrapper.endTime);
	}
	private void gotoClick()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23584))
		{
			IFix.WrappersManagerImpl.GetPatch(23584).__Gen_Wrap_2(this);
			return;
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<TurntableFixedGradeBoard>();
	}
}
