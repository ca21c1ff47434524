/// <summary>
/// Shows the sequence-turntable activity's time window and opens TurntableSequenceChangeBoard when
/// the button is pressed. Start wires the button and calls onLoad. onLoad runs a coroutine that
/// requests activity 25 from the server, stores the result and writes the start and end times into
/// timeText_.
/// </summary>
public class TurntableSequenceChangeActivityBoard : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Text timeText_;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Button gotoBtn_;
	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23593))
		{
			IFix.WrappersManagerImpl.GetPatch(23593).__Gen_Wrap_2(this);
			return;
		}
		gotoBtn_.onClick.AddListener(gotoClick);
		onLoad();
	}
	public void onLoad()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23595))
		{
			IFix.WrappersManagerImpl.GetPatch(23595).__Gen_Wrap_2(this);
			return;
		}
		StartCoroutine(received());
	}
	private System.Collections.IEnumerator received()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23596))
		{
			// A registered patch supplies its own enumerator in place of receivedRoutine.
			return IFix.WrappersManagerImpl.GetPatch(23596).__Gen_Wrap_11(this);
		}
		return receivedRoutine();
	}
	private System.Collections.IEnumerator receivedRoutine()
	{
		getSequenceTurntableActivityInfoWrapper wrapper = new getSequenceTurntableActivityInfoWrapper();
		wrapper.activityId = 25;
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
		if (IFix.WrappersManagerImpl.IsPatched(23594))
		{
			IFix.WrappersManagerImpl.GetPatch(23594).__Gen_Wrap_2(this);
			return;
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<TurntableSequenceChangeBoard>();
	}
}
