    ///<summary>
    ///俱乐部设置开麦操作
    ///</summary>
    public class PRIVORASetDoubleRowMatchVoiceState : PRIVORASyncToMemoryObject {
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
        ///团队队员状态
        ///</summary>
		[PRIVORAAsyncResponse]
		public PRIVORADoubleRowRoomVoiceState[] voiceState;

        /// <summary>
        /// Takes the same request fields as PRIVORASetDoubleRowVoiceState, but uses a different
        /// route, and its response is a voice-state array rather than full team info.
        /// </summary>
        public  PRIVORASetDoubleRowMatchVoiceState() {
            route = "game.doubleRowMatchHandler.setMatchVoiceState";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
            // When the response has no voice states, the stored states are left unchanged and no
            // listener is told. Otherwise the states are stored before the event fires, so
            // listeners read the new values.
            if (voiceState != null) {
				DFCGM.current.PRIVORAPlayerClub.voiceStates = voiceState;
				DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("notifyDoubleRowOperationTeamMate");
			}
        }
    }
