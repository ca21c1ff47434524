    ///<summary>
    ///获取队友阵容信息
    ///</summary>
    public class PRIVORADoubleRowTeamMateLineupInfo : PRIVORASyncToMemoryObject {
        public override void syncToMemory() {
            inner_syncToMemory();
        }
        /// <summary>
        /// There is no route and no request fields. After the base sync, the teammate's lineup
        /// replaces the stored teamMateLineup.
        /// </summary>
        void inner_syncToMemory() {
            base.syncToMemory(); 
            DFCGM.current.PRIVORAPlayerClub.teamMateLineup = teamMateLineup;
        }
        public PRIVORADoubleRowTeamMateLineupInfo(){}

        ///<summary>
        ///队友阵容
        ///</summary>
        [PRIVORAAsyncResponse]
        public PRIVORALineup teamMateLineup;
    }
