    ///<summary>
    ///进入主页返回
    ///</summary>
    public class PRIVORADetQualifyState : PRIVORASyncToMemoryObject {
        ///<summary>
        ///双排赛季信息
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORAQualifySeasonInfo qualifySeasonInfo;

        ///<summary>
        ///团队赛季信息
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORAQualifySeasonInfo teamSeasonInfo;

        /// <summary>
        /// The response holds two season records: one for double-row play and one for team play.
        /// </summary>
        public  PRIVORADetQualifyState() {
            route = "game.matchHandler.getQualifyState";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        /// <summary>
        /// On every response, the current double-row team and the match chat room are reset before
        /// the season data is stored. Entering the home page always leaves the player with no
        /// stored team, whatever the response contains.
        /// </summary>
        void inner_syncToMemory() {
            DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = null;
            DFCGM.current.chatManager.clearMatchRoom();

            DFCGM.current.PRIVORAPlayerClub.qualifySeasonInfo = qualifySeasonInfo;
            DFCGM.current.PRIVORAPlayerClub.teamSeasonInfo = teamSeasonInfo;
            // The base sync runs last, after both season records are in place.
            base.syncToMemory();
        }
    }
    /// <summary>
    /// 赛季信息
    /// </summary>
    public class PRIVORAQualifySeasonInfo : PRIVORAAsyncNetEntity {
        ///<summary>
        ///赛季Pic
        ///</summary>
        [PRIVORAAsyncResponse]
        public int picId = -99;

        ///<summary>
        ///开始时间
        ///</summary>
        [PRIVORAAsyncResponse]
        public System.DateTime startTime = PRIVORAObj.default_time;

        ///<summary>
        ///结束时间
        ///</summary>
        [PRIVORAAsyncResponse]
        public System.DateTime endTime = PRIVORAObj.default_time;

        ///<summary>
        ///开始结束时间
        ///</summary>
        public string getTime() {
            return inner_getTime();
        }
        /// <summary>
        /// Puts start and end into one Chinese year-month-day range. The placeholders have no
        /// format specifiers, so months and days are not zero-padded. A field left unset prints
        /// default_time's parts.
        /// </summary>
        string inner_getTime() {
            return string.Format("{0}年{1}月{2}日-{3}年{4}月{5}日", new object[]{startTime.Year, startTime.Month, startTime.Day, endTime.Year, endTime.Month, endTime.Day});
        }
    }
