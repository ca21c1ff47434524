    ///<summary>
    ///获取双排团队比赛卡牌
    ///</summary>
    public class PRIVORAGetDoubleRowTeamCards : PRIVORASyncToMemoryObject {
        ///<summary>
        ///比赛类型
        ///</summary>
        [PRIVORAAsyncRequest]
        public PRIVORAGameMatchType matchType;

        /// <summary>
        /// Only matchType is sent, on the getTeamCards route; syncToMemory adds nothing beyond the
        /// base class call.
        /// </summary>
        public  PRIVORAGetDoubleRowTeamCards() {
            route = "game.doubleRowMatchHandler.getTeamCards";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
        }
    }
