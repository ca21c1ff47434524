    /// <summary>
    /// Requests the seven-day reward for the day number in rewardNum. The response fills the
    /// completed list and an item group. syncToMemory stores only the list on the player club, then
    /// fires its listeners so they run after the new value is set.
    /// </summary>
    public class PRIVORASevenDaysWrapper : PRIVORASyncToMemoryObject
    {
        [PRIVORAAsyncRequest] public int rewardNum;//领取天数
        [PRIVORAAsyncResponse] public int[] sevenDayReward;//完成任务列表
        [PRIVORAAsyncResponse]public PRIVORAItemGroup itemGroup;

        public PRIVORASevenDaysWrapper()
        {
            route = "game.taskDailyHandler.getSevenDayReward";
        }

        public override void syncToMemory()
        {
            base.syncToMemory();
            DFCGM.current.PRIVORAPlayerClub.sevenDayReward = sevenDayReward;
            DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
        }
    }

    public class PRIVORASevenDay : PRIVORAAsyncNetEntity
    {
        /// <summary>
        /// This field starts at -99 instead of 0, so it differs from a real day value until a
        /// response assigns it.
        /// </summary>
        [PRIVORAAsyncResponse] public int sevenDay = -99;
    }
