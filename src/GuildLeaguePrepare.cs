/*
 * Shows a countdown to a fight start time and reloads the enclosing GuildLeagueBoard when it
 * reaches zero. Show splits the remaining span into hours, minutes and seconds. Update then counts
 * them down about once per second. If the start time has already passed, the label is hidden and
 * refresh runs at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildLeaguePrepare : MonoBehaviour
{
	[SerializeField]
	protected Text PrepareTime_;

	private bool timeStart = false;
	private int hh;
	private int mm;
	private int ss;

	public void Show( System.DateTime serverCurrentTime_, System.DateTime fightStartTime_)
	{
		var endTime = fightStartTime_;
		var currentTime = serverCurrentTime_;
		if (endTime > currentTime) {
			var retTimeSpan = endTime - currentTime;
			hh = retTimeSpan.Hours;
			mm = retTimeSpan.Minutes;
			ss = retTimeSpan.Seconds;

			timeStart = true;
			PrepareTime_.gameObject.SetActive (true);
			PrepareTime_.text = "倒计时开始时间：" + hh.ToString ().PadLeft (2, '0') + ":" + mm.ToString ().PadLeft (2, '0') + ":" + ss.ToString ().PadLeft (2, '0');
		} else {
            PrepareTime_.text = "";
			PrepareTime_.gameObject.SetActive (false);
			refresh();
		}
	}

	private float elapsedTime_ = 0.0f;
	// Update is called once per frame
	void Update ()
	{
		if (timeStart) {
			elapsedTime_ += Time.deltaTime;
			// The accumulator is reset to zero rather than reduced by one, so each tick takes
			// slightly more than a second.
			if (elapsedTime_ > 1.0f) {
				elapsedTime_ = 0.0f;
				// Counting borrows from the higher units, so 01:00:00 becomes 00:59:59. Reaching
				// 00:00:00 stops the timer and calls refresh.
				if (ss <= 0) {
					if (mm <= 0) {
						if (hh <= 0) {
							timeStart = false;
                            PrepareTime_.text = "";
							PrepareTime_.gameObject.SetActive (false);
							refresh ();
						} else {
							hh -= 1;
							mm = 59;
							ss = 59;
						} 
					} else {
						mm -= 1;
						ss = 59;
					}
				} else {
					ss -= 1;
				}
				if(timeStart)
					PrepareTime_.text = "倒计时开始时间：" + hh.ToString ().PadLeft (2, '0') + ":" + mm.ToString ().PadLeft (2, '0') + ":" + ss.ToString ().PadLeft (2, '0');
			}
		}
	}

	void refresh(){
		// Searches up the parent chain; if no GuildLeagueBoard is found, nothing is reloaded.
		GuildLeagueBoard p = this.transform.CCFindInParents<GuildLeagueBoard> ();
		if (p != null)
			p.Load ();
	}
}
