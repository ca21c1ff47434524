    ///<summary>
    ///双排段位信息
    ///</summary>
    public class GameDoubleQualifyInfo : PRIVORAAsyncNetEntity {
        ///<summary>
        ///积分
        ///</summary>
        [PRIVORAAsyncResponse]
        public int doubleRowSocre;

        ///<summary>
        ///积分对应星级 0 - 5
        ///</summary>
        [PRIVORAAsyncResponse]
        public int doubleRowStarNum;

        /// <summary>
        /// The name is looked up from the PRIVORATeamMatchScore rows. It is null when no row covers
        /// the score.
        /// </summary>
        public string doubleQualifyName {
            get {
                return inner_doubleQualifyName;
            }
        }
        string inner_doubleQualifyName {
            get {
                // The band is half-open, from integralDown inclusive to integralUp exclusive. With
                // bands 0–100 and 100–200, a score of 100 falls in the second band.
                return UniLinq.Enumerable.FirstOrDefault(PRIVORAEntityFactory.createBySource<PRIVORATeamMatchScore>(), a => a.integralDown <= doubleRowSocre && a.integralUp > doubleRowSocre)?.qualifyingName;
            }    
        }
    }
    /// <summary>
    /// Joins an existing two-player team by its id.
    /// </summary>
    public class PRIVORADoubleRowJoinTeamWrapper : PRIVORASyncToMemoryObject {
        ///<summary>
        ///双排战队Id
        ///</summary>
        [PRIVORAAsyncRequest]
        public int doubleRowTeamId;

        ///<summary>
        ///状态 0 - 正常 1 - 队伍被解散了
        ///</summary>
        [PRIVORAAsyncResponse]
        public int state;

        ///<summary>
        ///双排战队信息
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORADoubleRowTeamInfo doubleRowTeamInfo;

        public  PRIVORADoubleRowJoinTeamWrapper() {
            route = "game.doubleRowMatchHandler.joinTeam";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
            // A state of 1 means the team was disbanded. In that case the cached team is left as
            // it was and not replaced.
            if (state == 0) {
                DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = doubleRowTeamInfo;
            }
        }
    }
    ///<summary>
    ///构建战队
    ///</summary>
    public class PRIVORADoubleRowBuildTeamWrapper : PRIVORASyncToMemoryObject {
        ///<summary>
        ///匹配类型
        ///</summary>
        [PRIVORAAsyncRequest]
        public PRIVORAGameMatchType doubleRowMatchType;

        ///<summary>
        ///比赛Id
        ///</summary>
        [PRIVORAAsyncRequest]
        public int matchId;

        ///<summary>
        ///双排战队信息，所有成员可见
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORADoubleRowTeamInfo doubleRowTeamInfo;

        public  PRIVORADoubleRowBuildTeamWrapper() {
            route = "game.doubleRowMatchHandler.buildTeam";
        }

        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
            // The team info must not be null here, because the next line reads serverCurrentTime
            // from it.
            DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = doubleRowTeamInfo;
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = doubleRowTeamInfo.serverCurrentTime;
            // This is called after serverCurrentTime is set, because the time difference is
            // computed from that value.
            DFCGM.current.PRIVORAPlayerClub.SetTimeDifference();
        }
    }
    ///<summary>
    ///双排战队信息
    ///</summary>
    public class PRIVORADoubleRowTeamInfo : PRIVORAAsyncNetEntity {
        ///<summary>
        ///双排战队Id
        ///</summary>
        [PRIVORAAsyncResponse]
        public int doubleRowTeamId;

        ///<summary>
        ///双排战队积分
        ///</summary>
        [PRIVORAAsyncResponse]
        public int doubleRowScore;

        ///<summary>
        ///匹配类型
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORAGameMatchType doubleRowMatchType;

        ///<summary>
        ///结束时间
        ///</summary>
        [PRIVORAAsyncResponse]
        public System.DateTime doubleRowEndTime;

        ///<summary>
        ///服务器时间
        ///</summary>
        [PRIVORAAsyncResponse]
        public System.DateTime serverCurrentTime;

        ///<summary>
        ///双排战队俱乐部信息
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORADoubleRowTeamClubInfo[] teamClubs;
    }
    /// <summary>
    /// 战队数据
    /// </summary>
    public class PRIVORADoubleRowTeamClubInfo : PRIVORAAsyncNetEntity {
        ///<summary>
        ///俱乐部Id
        ///</summary>
        [PRIVORAAsyncResponse]
        public int clubId = -99;

        ///<summary>
        ///俱乐部名称
        ///</summary>
        [PRIVORAAsyncResponse]
        public string name;

        ///<summary>
        ///徽章
        ///</summary>
        [PRIVORAAsyncResponse]
        public int badgeId = -99;

        ///<summary>
        ///徽章边框
        ///</summary>
        [PRIVORAAsyncResponse]
        public int borderId = -99;

        ///<summary>
        ///双排匹配分
        ///</summary>
        [PRIVORAAsyncResponse]
        public int doubleRowSocre = -99;

        ///<summary>
        ///好友状态 0- 不是好友 1- 是好友
        ///</summary>
        [PRIVORAAsyncResponse]
        public int friendState;

        ///<summary>
        ///已经选择的阵容Id
        ///</summary>
        [PRIVORAAsyncResponse]
        public int qualifyLineupId;

        ///<summary>
        ///状态 0在线 1正在比赛 2离线
        ///</summary>
        [PRIVORAAsyncResponse]
        public int state;
        /// <summary>
        /// 是否开麦
        /// </summary>
        [PRIVORAAsyncResponse]
        public int isOpenMic;
        /// <summary>
        /// 是否开耳机
        /// </summary>
        [PRIVORAAsyncResponse]
        public int isOpenSpeaker;

        public string doubleQualifyName {
            get {
                return inner_doubleQualifyName;
            }
        }
        string inner_doubleQualifyName {
            get {
                return DFCGM.current.PRIVORAPlayerClub.getDoubleRowName(doubleRowSocre);
            }
        }
    }
