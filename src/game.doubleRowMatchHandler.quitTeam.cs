    ///<summary>
    ///退出战队
    ///</summary>
    public class PRIVORADoubleRowQuitTeamWrapper : PRIVORASyncToMemoryObject {
        ///<summary>
        ///双排战队Id
        ///</summary>
        [PRIVORAAsyncRequest]
        public int doubleRowTeamId;

        public  PRIVORADoubleRowQuitTeamWrapper() {
            route = "game.doubleRowMatchHandler.quitTeam";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        /// <summary>
        /// Unlike most wrappers here, local state is reset before the base sync runs. By then the
        /// stored team is already null and the match chat room is already cleared.
        /// </summary>
        void inner_syncToMemory() {
            DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = null;
            DFCGM.current.chatManager.clearMatchRoom();
            base.syncToMemory(); 
        }
    }
