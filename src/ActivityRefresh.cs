/*
 * Recomputes the global all-activities-finished flag from the activity end times cached on disk
 * for this channel, area, account and club, then runs the base click handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityRefresh : CCBoardCloseController{

		private AsyncActivityShowTabs[] activityShowTabs_;


		protected override void Click(){
		 RefreshActivityFromDisk ();
		}

		/// <summary>
		/// The flag becomes true only when at least one end time exists and none has flag 0. A
		/// missing record or an empty array leaves the flag as it was.
		/// </summary>
		private void RefreshActivityFromDisk(){

				AsyncActivityEndTime activityEndTime = DiskDataFactory.createFromDisk<AsyncActivityEndTime> (string.Format ("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId), GM.current.playerClub.id);
				if(activityEndTime != null && activityEndTime.activityEndTimes != null){
						if (activityEndTime.activityEndTimes.Length > 0)
								CCGlobalVariable.isFinishAllActivitys_ = true;
						for (int i = 0, imax = activityEndTime.activityEndTimes.Length; i < imax; ++i) {
								if (activityEndTime.activityEndTimes [i].flag == 0) {
										CCGlobalVariable.isFinishAllActivitys_ = false;
										break;
								}
						}
				}
		    base.Click();
		}
}
