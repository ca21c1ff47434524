    ///<summary>
    ///选择阵容
    ///</summary>
    public class PRIVORADoubleRowSelectLineupWrapper : PRIVORASyncToMemoryObject {
        ///<summary>
        ///双排战队Id
        ///</summary>
        [PRIVORAAsyncRequest]
        public int doubleRowTeamId;

        ///<summary>
        ///比赛类型
        ///</summary>
        [PRIVORAAsyncRequest]
        public PRIVORAGameMatchType doubleRowMatchType;

        /// <summary>
        /// Sends the team id and match type. There are no response fields, so syncToMemory only
        /// calls the base class.
        /// </summary>
        public  PRIVORADoubleRowSelectLineupWrapper() {
            route = "game.doubleRowMatchHandler.selectLineup";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
        }
    }
    ///<summary>
    ///选择阵容确定
    ///</summary>
    public class PRIVORADoubleRowSelectLineupConfirm : PRIVORASyncToMemoryObject {
        ///<summary>
        ///比赛类型
        ///</summary>
        [PRIVORAAsyncRequest]
        public PRIVORAGameMatchType doubleRowMatchType;

        /// <summary>
        /// The confirm request sends only the match type and has no response fields of its own.
        /// </summary>
        public  PRIVORADoubleRowSelectLineupConfirm() {
            route = "game.doubleRowMatchHandler.selectLineupConfirm";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
        }
    }
    ///<summary>
    ///获取我的阵容信息
    ///</summary>
    public class PRIVORADoubleRowMyLineupInfo : PRIVORASyncToMemoryObject {
        /// <summary>
        /// The constructor sets no route, and there are no request fields. After the base sync, the
        /// received lineup replaces PRIVORAPlayerClub.lineup wholesale.
        /// </summary>
        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
            DFCGM.current.PRIVORAPlayerClub.lineup = lineup;
        }
        /// <summary>
        /// This parameterless constructor leaves route at whatever the base class gives it.
        /// </summary>
        public PRIVORADoubleRowMyLineupInfo(){}

        ///<summary>
        ///我的阵容
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORALineup lineup;
    }
