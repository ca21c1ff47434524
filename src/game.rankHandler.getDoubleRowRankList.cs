    ///<summary>
    ///获取排行榜数据
    ///</summary>
    public class PRIVORAGetDoubleRowRankListWrapper : PRIVORASyncToMemoryObject {
        ///<summary>
        ///排行榜数据
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORAQualifyingClub[] rankList;

        ///<summary>
        ///自身排行榜数据
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORAQualifyingClub clubRankInfo;

        /// <summary>
        /// Sends nothing but the route. Results stay on this instance: syncToMemory only calls the
        /// base class, so callers read rankList and clubRankInfo from the wrapper itself.
        /// </summary>
        public  PRIVORAGetDoubleRowRankListWrapper() {
            route = "game.rankHandler.getDoubleRowRankList";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
        }
    }
