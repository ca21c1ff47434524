    ///<summary>
    ///购买卡牌
    ///</summary>
    public class PRIVORADoubleRowBuyCardsInfo : PRIVORASyncToMemoryObject {
        /// <summary>
        /// No fields of its own; syncing does only what the base class does.
        /// </summary>
        public override void syncToMemory() {
            inner_syncToMemory();
        }
        void inner_syncToMemory() {
            base.syncToMemory(); 
        }
        public PRIVORADoubleRowBuyCardsInfo(){}
    }
    ///<summary>
    ///出售卡牌
    ///</summary>
    public class PRIVORADoubleRowSellCardsInfo : PRIVORASyncToMemoryObject {
        public override void syncToMemory() {
            inner_syncToMemory();
        }
        /// <summary>
        /// Removes the sold ids from the stored cards, then stores the id array, then fires the
        /// event. Listeners therefore see cards that are already updated.
        /// </summary>
        void inner_syncToMemory() {
            base.syncToMemory(); 
            DFCGM.current.PRIVORAPlayerClub.RemoveCards(DFCGM.current.PRIVORAPlayerClub.cards, sellCardIds, null);
            DFCGM.current.PRIVORAPlayerClub.sellCardIds = sellCardIds;
            DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateDoubleRowSellCardsInfo");
        }
        public PRIVORADoubleRowSellCardsInfo(){}

        ///<summary>
        ///卡牌Id
        ///</summary>
        [PRIVORAAsyncResponse]
        public int[] sellCardIds;
    }
