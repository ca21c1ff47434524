    /// <summary>
    /// Holds both the request and the response for the rank reward call. Fields marked as request
    /// are sent, and fields marked as response are filled from the reply; type is both sent and
    /// returned. syncToMemory writes the reward time window to the player club. It then stores the
    /// array in the level, strength or guild slot, chosen by the returned type.
    /// </summary>
    public class PRIVORARankRewardWrapper : PRIVORASyncToMemoryObject
    {
        [PRIVORAAsyncResponse]public  PRIVORARankRewardData[] array;
        [PRIVORAAsyncRequest]
        [PRIVORAAsyncResponse]
        public int type;
        [PRIVORAAsyncResponse] public string startTime;
        [PRIVORAAsyncResponse] public string endTime;
        [PRIVORAAsyncRequest] public int activityId;
        [PRIVORAAsyncResponse] public int endTimeType;

        public PRIVORARankRewardWrapper()
        {
            // The route is set in the constructor, so every instance goes to the same handler.
            route = "game.paymentHandler.getRankAward";
        }


        public override void syncToMemory()
        {
            // The base sync runs first, before any player club fields are overwritten.
            base.syncToMemory();
            // The three time fields are shared by every reward type, so whichever type was synced
            // last sets them.
            DFCGM.current.PRIVORAPlayerClub.levelRankRewordendTimeType = endTimeType;
            DFCGM.current.PRIVORAPlayerClub.levelRankRewordStartTime = startTime;
            DFCGM.current.PRIVORAPlayerClub.levelRankRewordEndTime = endTime;
            // A type outside these three still updates the time window but does not store its
            // array anywhere.
            switch ((PRIVORARankRewardType)type)
            {
                case PRIVORARankRewardType.RankRewardLevel:
                    DFCGM.current.PRIVORAPlayerClub.levelRankRewardData = array;
                    break;
                case PRIVORARankRewardType.RankRewardStrength:
                    DFCGM.current.PRIVORAPlayerClub.strengthRankRewardData = array;
                    break;
                case PRIVORARankRewardType.RankRewardGuild:
                    DFCGM.current.PRIVORAPlayerClub.guildRankRewardData = array;
                    break;
            }
        }
    }
