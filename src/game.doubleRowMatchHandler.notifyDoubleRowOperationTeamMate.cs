    ///<summary>
    ///队员操作状态
    ///</summary>
    public class PRIVORADoubleRowOperationTeamMate : PRIVORASyncToMemoryObject {
        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() { 
            // This skips base.syncToMemory and assigns the array directly, even when it is null.
            DFCGM.current.PRIVORAPlayerClub.voiceStates = voiceState;
        }

        ///<summary>
        ///俱乐部语音状态
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORADoubleRowRoomVoiceState[] voiceState;
    }
    ///<summary>
    ///双排房间队员的语音状态
    ///</summary>
    public class PRIVORADoubleRowRoomVoiceState : PRIVORAAsyncNetEntity {
        ///<summary>
        ///俱乐部Id
        ///</summary>
        [PRIVORAAsyncResponse]
        public int clubId;

        ///<summary>
        ///是否开麦
        ///</summary>
        [PRIVORAAsyncResponse]
        public int isOpenMic;

        ///<summary>
        ///是否开耳机
        ///</summary>
        [PRIVORAAsyncResponse]
        public int isOpenSpeaker;
    }
