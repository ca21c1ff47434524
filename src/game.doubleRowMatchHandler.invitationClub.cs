    ///<summary>
    ///邀请俱乐部
    ///</summary>
    public class PRIVORADoubleRowInvitationTeamWrapper : PRIVORASyncToMemoryObject {
        ///<summary>
        ///双排战队Id
        ///</summary>
        [PRIVORAAsyncRequest]
        public int doubleRowTeamId;

        ///<summary>
        ///邀请俱乐部Id
        ///</summary>
        [PRIVORAAsyncRequest]
        public int clubId;

        ///<summary>
        ///比赛类型
        ///</summary>
        [PRIVORAAsyncRequest]
        public PRIVORAGameMatchType doubleRowMatchType;

        ///<summary>
        ///邀请冷却时间(秒)
        ///</summary>
        [PRIVORAAsyncResponse]
        public int coolingTime;

        /// <summary>
        /// Sends the team id, the invited club id and the match type. The coolingTime response is
        /// not copied anywhere by syncToMemory, so callers must read it from this instance after
        /// the request.
        /// </summary>
        public  PRIVORADoubleRowInvitationTeamWrapper() {
            route = "game.doubleRowMatchHandler.invitationClub";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
        }
    }
