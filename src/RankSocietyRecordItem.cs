/*
 * Shows one alliance point log: club name, hour and minute through desc[0], and the point through
 * desc[2] for boss entries or desc[1] otherwise; a null log closes the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankSocietyRecordItem : MonoBehaviour 
{
	[SerializeField]
	protected Text Name_;
	[SerializeField]
	protected Text Time_;
	[SerializeField]
	protected Text Content_;
	[SerializeField]
	protected string[] desc;
	public void load(SocietyRankLog log, int index)
	{
		if (log != null) {
			Name_.text = log.clubName;
			Time_.text = string.Format (desc [0], log.time.Hour, log.time.Minute);
			if (log.isBoss) {
				Content_.text = string.Format (desc [2], log.point);
			} else {
				Content_.text = string.Format (desc [1], log.point);
			}

		} else {
			transform.CCClose (true);
		}

	}
}
