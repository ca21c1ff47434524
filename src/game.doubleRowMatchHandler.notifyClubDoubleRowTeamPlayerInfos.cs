    ///<summary>
    ///获取双排战队信息
    ///</summary>
    public class PRIVORANotifyClubDoubleRowTeamPlayerInfos : PRIVORASyncToMemoryObject {
        ///<summary>
        ///双排战队Id
        ///</summary>
        [PRIVORAAsyncRequest]
        public int doubleRowTeamId;

        ///<summary>
        ///双排战队信息，所有成员可见
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORADoubleRowTeamInfo doubleRowTeamInfo;

        /// <summary>
        /// The route is getTeamInfo. Unlike the joinTeam wrapper, no state check is applied: after
        /// the base sync, whatever doubleRowTeamInfo the response holds replaces the stored team
        /// info.
        /// </summary>
        public  PRIVORANotifyClubDoubleRowTeamPlayerInfos() {
            route = "game.doubleRowMatchHandler.getTeamInfo";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
            DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = doubleRowTeamInfo;
        }
    }
