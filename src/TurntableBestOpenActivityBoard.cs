/*
 * Fetches the best turntable activity on start and shows its start and end times. On a server
 * error the time text is left unchanged. The goto button plays a click sound and opens
 * TurntableBestOpenGradeBoard.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TurntableBestOpenActivityBoard : MonoBehaviour
{
	[SerializeField]
	protected Text timeText_;

	[SerializeField]
	protected Button gotoBtn_;

	void Start()
	{
		this.gotoBtn_.onClick.AddListener(gotoClick);
		onLoad();
	}

	public void onLoad()
	{
		StartCoroutine(received());
	}

	private IEnumerator received()
	{
		var wrapper = new getBestTurntableActivityInfoWrapper();
		wrapper.activityId = 24;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError) yield break;
		wrapper.syncToMemory();
		this.timeText_.text = string.Format("{0}至{1}", wrapper.startTime, wrapper.endTime);
	}

	private void gotoClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<TurntableBestOpenGradeBoard>();
	}
}
