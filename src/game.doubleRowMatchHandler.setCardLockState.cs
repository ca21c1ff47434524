    ///<summary>
    ///设置卡牌加锁状态
    ///</summary>
    public class PRIVORASetDoubleRowCardInfo : PRIVORASyncToMemoryObject {
        ///<summary>
        ///比赛类型
        ///</summary>
        [PRIVORAAsyncRequest]
        public PRIVORAGameMatchType matchType;

        ///<summary>
        ///是否是队友阵容 0-我的阵容 1-队友阵容
        ///</summary>
        [PRIVORAAsyncRequest]
        public int isTeamMateLineup;

        ///<summary>
        ///卡牌Id
        ///</summary>
        [PRIVORAAsyncRequest]
        public int cardId;

        ///<summary>
        ///0-解锁 1-加锁
        ///</summary>
        [PRIVORAAsyncRequest]
        public int isLock;

        ///<summary>
        ///操作结果
        ///</summary>
        [PRIVORAAsyncResponse]
        public int isResult = -99;

        public  PRIVORASetDoubleRowCardInfo() {
            // isResult starts at -99, so a response that never set it can be told apart from a
            // real result.
            route = "game.doubleRowMatchHandler.setCardLockState";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            // The lock state is not changed on the client. Only the base sync runs.
            base.syncToMemory(); 
        }
    }
