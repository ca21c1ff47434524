/*
 * Sets up a custom practice match from the lineup screen. One PRIVORALineupBoard is shared to edit
 * both the player's lineup and an opposing one, and the self and enemy buttons switch between
 * them. In copy mode, an arena club's lineup is used as the opponent instead. Each switch saves
 * the board's current starters into the side being left, then loads the other side. SyncClick
 * builds teamDataA from the player club and teamDataB from either the arena club or the custom
 * enemy lineup, then loads the core game scene. FixedUpdate mirrors the match currency into its
 * label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

    public class PRIVORACustomBattle : PRIVORAButtonClickBehaviour
    {
        PRIVORALineupBoard privoRaLineupBoard_;

        [SerializeField]
        private GameObject titleObj;

        [SerializeField]
        private GameObject customBtnObj;

        [SerializeField]
        private Button selfBtn;

        [SerializeField]
        private Button enemyBtn;

        [SerializeField]
        private Sprite selectSprite;

        [SerializeField]
        private Sprite unselectedSprite;

        [SerializeField]
        private Button copyBtn;

        //战术币
        [SerializeField]
        private Text tacticsCurrencyTxt;

        //日志按钮
        [SerializeField]
        private Button logBtn;
        /// <summary>
        /// Last value written to the label; the label is rewritten only when the club value
        /// differs. Because this starts at 0, a club value of 0 on the first frame leaves the label
        /// untouched.
        /// </summary>
        private int tacticsCurrency;
        
        void FixedUpdate()
        {
            if (tacticsCurrency != DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
            {
                tacticsCurrency = DFCGM.current.PRIVORAPlayerClub.myMatchCurrency;
                tacticsCurrencyTxt.text = tacticsCurrency.ToString();
            }
        }

        /// <summary>
        /// Hides the log button and sets the club's match currency to 99999, which FixedUpdate then
        /// displays.
        /// </summary>
        private void Start() {
            logBtn.gameObject.SetActive(false);

            DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = 99999;
            selfBtn.onClick.AddListener(selfClick);
            enemyBtn.onClick.AddListener(enemyClick);
            copyBtn.onClick.AddListener(copyClick);
            logBtn.onClick.AddListener(debugLogClick);
        }

        /// <summary>
        /// 加载界面
        /// </summary>
        /// <param name="privoRaLineupBoard"></param>
        public void loadData(PRIVORALineupBoard privoRaLineupBoard,bool isCopy)
        {
            isCopy_ = isCopy;
            privoRaLineupBoard_ = privoRaLineupBoard;
            selfBtn.image.sprite = selectSprite;
            enemyBtn.image.sprite = unselectedSprite;
            titleObj.gameObject.SetActive(true);
            customBtnObj.SetActive(true);
            enemyBtn.gameObject.SetActive(!isCopy);
            copyBtn.gameObject.SetActive(isCopy);
            setBtnColor(true);
        }

        /// <summary>
        /// Tracks which side the board is showing; it starts true, matching loadData's
        /// self-selected buttons.
        /// </summary>
        bool isSelf = true;

        /// <summary>
        /// Does nothing if self is already shown. The board currently holds the enemy side, so
        /// SaveLineup(false) stores those starters before the player's lineup is loaded over them.
        /// </summary>
        private void selfClick()
        {
            if (isSelf == true)
            {
                return;
            }
            SaveLineup(false);
            DFCGM.current.PRIVORAPlayerClub.loadSelfLineupData(true);
            privoRaLineupBoard_.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, PRIVORALineupMatchType.Practice);
            privoRaLineupBoard_.loadItems();
            privoRaLineupBoard_.SetSelfBg(true);
            isSelf = true;
            setBtnColor(isSelf);
        }

        /// <summary>
        /// Mirror of selfClick: saves the player's starters with SaveLineup(true), then loads the
        /// enemy lineup and cards onto the board.
        /// </summary>
        private void enemyClick()
        {
            if (isSelf == false)
            {
                return;
            }
            SaveLineup(true);
            DFCGM.current.PRIVORAPlayerClub.loadSelfLineupData(false);
            privoRaLineupBoard_.loadData(DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart, DFCGM.current.PRIVORAPlayerClub.qualifyStartCards, PRIVORALineupMatchType.Practice);
            privoRaLineupBoard_.loadItems();
            privoRaLineupBoard_.SetSelfBg(false);
            isSelf = false;
            setBtnColor(isSelf);
        }

        /// <summary>
        /// The selected button gets selectSprite and the fixed RGB text color, and the other gets
        /// unselectedSprite and white text.
        /// </summary>
        private void setBtnColor(bool isSelf)
        {
            if (isSelf)
            {
                selfBtn.image.sprite = selectSprite;
                enemyBtn.image.sprite = unselectedSprite;
                selfBtn.GetComponentInChildren<Text>().color = new Color(0.07450981f, 0.07843138f, 0.28627452f);
                enemyBtn.GetComponentInChildren<Text>().color = Color.white;
                return;
            }

            selfBtn.image.sprite = unselectedSprite;
            enemyBtn.image.sprite = selectSprite;
            enemyBtn.GetComponentInChildren<Text>().color = new Color(0.07450981f, 0.07843138f, 0.28627452f);
            selfBtn.GetComponentInChildren<Text>().color = Color.white;
        }

        /// <summary>
        /// 保存阵容
        /// </summary>
        /// <param name="isSelf"></param>
        private void SaveLineup(bool isSelf)
        {
            if (isSelf)
            {
                DFCGM.current.PRIVORAPlayerClub.lineup.cardStartingIds = privoRaLineupBoard_.generateCardStartingIds();
                DFCGM.current.PRIVORAPlayerClub.privoRaMyLineupItems = newPRIVORALineupItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems);
                return;
            }
            DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart.cardStartingIds = privoRaLineupBoard_.generateCardStartingIds();
            DFCGM.current.PRIVORAPlayerClub.privoRaEnemyLineupItems = newPRIVORALineupItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems);
        }

        /// <summary>
        /// Returns a new array with the same elements in the same order, so reassigning the source
        /// array later does not change the saved one. An empty input gives an empty array, and a
        /// null input throws at Length.
        /// </summary>
        public PRIVORALineupItem[] newPRIVORALineupItem(PRIVORALineupItem[] privoRaLineupItems)
        {
            List<PRIVORALineupItem> list = new List<PRIVORALineupItem>();
            for (int i = 0; i < privoRaLineupItems.Length; i++)
            {
                list.Add(privoRaLineupItems[i]);
            }
            return list.ToArray();
        }

        /// <summary>
        /// teamDataA must be stored before either opponent builder runs, because both compare their
        /// jersey color type against teamDataA's. Fixed points of 10 are used for both teams.
        /// </summary>
        protected override IEnumerator SyncClick()
        {
            DFCGM.current.PRIVORAPlayerClub.SaveLineupData();
            if (CMM.current.uiStay != null)
            {
                CMM.current.uiStay.transform.PRIVORARemoveAllChildren();
            }
            CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");
            PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.Costom;
            CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
            yield return new WaitForSeconds(0.7f);
            PRIVORALineup lineup2 = DFCGM.current.PRIVORAPlayerClub.lineup;
            PRIVORATeamData teamData = new PRIVORATeamData();
            teamData.name = DFCGM.current.PRIVORAPlayerClub.name;
            teamData.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
            teamData.jerseyId = DFCGM.current.PRIVORAPlayerClub.jerseyId;
            teamData.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
            teamData.points = 10;
            teamData.lineup = lineup2.cloneField<PRIVORALineup>();
            // Gives the match lineup its own starter array, copied element by element, so it does
            // not share lineup2's array.
            teamData.lineup.cardStartingIds = new int[lineup2.cardStartingIds.Length];
            for (int i = 0; i < lineup2.cardStartingIds.Length; i++)
            {
                teamData.lineup.cardStartingIds[i] = lineup2.cardStartingIds[i];
            }
            // Fetter attributes are computed from the copied starters and the player's cards,
            // using the club's fetterOpen.
            teamData.matchAttrs = DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs, teamData.lineup.cardStartingIds, DFCGM.current.PRIVORAPlayerClub.cards, DFCGM.current.PRIVORAPlayerClub.fetterOpen);
            teamData.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryClothId;
            teamData.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId;
            teamData.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuff;
            teamData.chiefCoach = DFCGM.current.PRIVORAPlayerClub.chiefCoach;
            teamData.assistantCoach = DFCGM.current.PRIVORAPlayerClub.assistantCoach;
            teamData.rentCoach = DFCGM.current.PRIVORAPlayerClub.rentCoach;
            teamData.societyBuffs = DFCGM.current.PRIVORAPlayerClub.societyBuffs;
            DFCGM.current.PRIVORAPlayerClub.teamDataA = teamData;
            if (isCopy_)
            {
                loadRankTeamBData();
            }
            else {
                loadEnemyTeamBData();
            }

            // The busy flag and return board are set before the scene load so the core game knows
            // where to return.
            DFCGM.current.PRIVORAPlayerClub.LoadingBusy = true;

            DFCGM.current.lastShowBoard = "PRIVORAPracticeBoard";
            DFCGM.current.lastShowBoardPath = "Prefabs/UI/Practice/";

            DFCGM.current.PRIVORAPlayerClub.qualifyCoutdown = DateTime.Now;
            DFCGM.current.PRIVORAPlayerClub.isCacheLineupBoard = false;

            DFCGM.current.refreshCoreGameSettings();
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACoreGame);
        }


        PRIVORAArenaClub privoRaArenaClub_;
        bool isCopy_ = false;
        /// <summary>
        /// Stores the club that copyClick and loadRankTeamBData both read.
        /// </summary>
        public void loadCopyData(PRIVORAArenaClub privoRaArenaClub) {
            privoRaArenaClub_ = privoRaArenaClub;
        }

        private void copyClick()
        {
            // Opens the arena club's lineup for copying. Calling this before loadCopyData leaves
            // privoRaArenaClub_ unset.
            CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/").loadData(privoRaArenaClub_,false);
        }

        /// <summary>
        /// Opponent built from the arena club. If its jersey color type matches teamDataA's, it
        /// switches to the backup jersey id. It also replaces privoRaQualifyStart and
        /// qualifyStartCards with the arena lineup and cards, and binds each card to this team.
        /// </summary>
        private void loadRankTeamBData() {
            PRIVORATeamData teamData = new PRIVORATeamData();
            teamData.id = 1;
            teamData.name = privoRaArenaClub_.matchClub.clubName;
            teamData.badgeId = privoRaArenaClub_.matchClub.badgeId;
            teamData.jerseyId = privoRaArenaClub_.matchClub.jerseyId;
            if (DFCGM.current.PRIVORAPlayerClub.teamDataA.jersey.colorType == teamData.jersey.colorType)
            {
                teamData.jerseyId = teamData.jersey.backupId;
            }
            teamData.borderId = privoRaArenaClub_.matchClub.borderId;
            teamData.points = 10;
            DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart = privoRaArenaClub_.matchLineup;
            DFCGM.current.PRIVORAPlayerClub.qualifyStartCards = privoRaArenaClub_.matchCards;
            teamData.lineup = DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart;
            foreach (PRIVORACard item in DFCGM.current.PRIVORAPlayerClub.qualifyStartCards)
            {
                item.setTeam(teamData);
            }
            DFCGM.current.PRIVORAPlayerClub.teamDataB = teamData;
        }

        /// <summary>
        /// Custom opponent: a fixed name with the player's own badge, jersey and border, so the
        /// jersey color check usually swaps to the backup. Its lineup and cards are the enemy side
        /// edited on the board, with fetters computed from qualifyStartCards and teamFetterOpen.
        /// Coaches are copied from the player.
        /// </summary>
        private void loadEnemyTeamBData()
        {
            PRIVORATeamData teamData = new PRIVORATeamData();
            teamData.id = 1;
            teamData.name = "自定义对手";
            teamData.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
            teamData.jerseyId = DFCGM.current.PRIVORAPlayerClub.jerseyId;
            if (DFCGM.current.PRIVORAPlayerClub.teamDataA.jersey.colorType == teamData.jersey.colorType)
            {
                teamData.jerseyId = teamData.jersey.backupId;
            }
            teamData.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
            teamData.points = 10;
            teamData.lineup = DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart;
            foreach (PRIVORACard item in DFCGM.current.PRIVORAPlayerClub.qualifyStartCards)
            {
                item.setTeam(teamData);
            }
            teamData.qualifySocre = DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre;
            teamData.fetterOpenQualifyScore = DFCGM.current.PRIVORAPlayerClub.fetterOpenQualifyScore;
            teamData.fetterOpenSign = DFCGM.current.PRIVORAPlayerClub.fetterOpenSign;
            teamData.matchAttrs = DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs, teamData.lineup.cardStartingIds, DFCGM.current.PRIVORAPlayerClub.qualifyStartCards,teamData.teamFetterOpen);
            teamData.chiefCoach = DFCGM.current.PRIVORAPlayerClub.chiefCoach;
            teamData.assistantCoach = DFCGM.current.PRIVORAPlayerClub.assistantCoach;
            teamData.rentCoach = DFCGM.current.PRIVORAPlayerClub.rentCoach;
            DFCGM.current.PRIVORAPlayerClub.teamDataB = teamData;
        }

        /// <summary>
        /// Logs each starter's equipped items with id &gt; 0 as "cardId,itemType,itemId/" entries,
        /// then the starters as a bracketed list. Starters 3 and 7 give "[3,7]"; an empty lineup
        /// logs just "[".
        /// </summary>
        private void debugLogClick()
        {
            string cardArmor = "";
            PRIVORACard[] privoRaCards = privoRaLineupBoard_.generateStartingCards();
            for (int i = 0; i < privoRaCards.Length; i++)
            {
                if (privoRaCards[i].coreGameItems != null)
                {
                    for (int c = 0; c < privoRaCards[i].coreGameItems.Length; c++)
                    {
                        if (privoRaCards[i].coreGameItems[c].id > 0)
                        {
                            cardArmor += string.Format("{0},{1},{2}/", privoRaCards[i].id, (int)privoRaCards[i].coreGameItems[c].itemType, privoRaCards[i].coreGameItems[c].itemId);
                        }
                    }
                }
            }
            Debug.LogError("cardArmor ：" + cardArmor);

            string list = "[";
            int[] lineup = privoRaLineupBoard_.generateCardStartingIds();
            for (int i = 0; i < lineup.Length; i++)
            {
                if (i < lineup.Length - 1) {
                    list += string.Format("{0},", lineup[i]);
                } else {
                    list += string.Format("{0}]", lineup[i]);
                }
            }
            Debug.LogError("lineup ：" + list);
        }
    }
