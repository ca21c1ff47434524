    ///<summary>
    ///设置是否开启操作
    ///</summary>
    public class PRIVORADoubleRowOpenOperationr : PRIVORASyncToMemoryObject {
        ///<summary>
        ///比赛类型
        ///</summary>
        [PRIVORAAsyncRequest]
        public PRIVORAGameMatchType matchType;

        /// <summary>
        /// 是否开启操作
        /// </summary>
        [PRIVORAAsyncRequest]
        public int isOpenOperation;

        /// <summary>
        /// Sends the match type and the on/off flag for operation.
        /// </summary>
        public PRIVORADoubleRowOpenOperationr() {
            route = "game.doubleRowMatchHandler.setOpenOperationr";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory();
            // The value stored is the one this instance sent, not a server-returned value; no
            // response field confirms it.
            DFCGM.current.PRIVORAPlayerClub.isOpenOperation = isOpenOperation;
        }
    }
