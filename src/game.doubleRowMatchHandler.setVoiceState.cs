    ///<summary>
    ///俱乐部设置开麦操作
    ///</summary>
    public class PRIVORASetDoubleRowVoiceState : PRIVORASyncToMemoryObject {
        ///<summary>
        ///匹配类型
        ///</summary>
        [PRIVORAAsyncRequest]
        public PRIVORAGameMatchType matchType;

        ///<summary>
        ///双排战队Id
        ///</summary>
        [PRIVORAAsyncRequest]
        public int doubleRowTeamId;

        ///<summary>
        ///是否开启麦克风
        ///</summary>
        [PRIVORAAsyncRequest]
        public int isOpenMic;

        ///<summary>
        ///是否开启耳机
        ///</summary>
        [PRIVORAAsyncRequest]
        public int isOpenSpeaker;
 
        ///<summary>
        ///团队队伍信息
        ///</summary>
		[PRIVORAAsyncResponse]
		public PRIVORADoubleRowTeamInfo doubleRowTeamInfo;

        /// <summary>
        /// The route is setTeamVoiceState. The response is the whole team info, not just voice
        /// states.
        /// </summary>
        public  PRIVORASetDoubleRowVoiceState() {
            route = "game.doubleRowMatchHandler.setTeamVoiceState";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 

            // The team info is stored even when it is null, and only then are the three events
            // fired. The last event is one that PRIVORAFriendsListBoard listens for, so an open
            // friends board redraws its current tab.
            DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = doubleRowTeamInfo;
            DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowRoomPlayerInfos");
            DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("doubleRowRoomPlayerInfos");
            DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("doubleRowRoomPlayerInfosToFriends");
        }
    }
