/*
 * Holds response types for city match requests and a few small behaviours.
 * PRIVORAGetCityMatchInfoWrapper sets its route when constructed and is synced by a caller's
 * coroutine. Its syncToMemory then copies the current and total match counts into
 * PRIVORAPlayerClub, skipping any still at the -99 default. TestCityMatchBuff reads and writes the
 * club's testOtherTeamBuff as a whole percent and shows it as a multiplier. PRIVORABtnClubInfo
 * opens the share board for the player's own club when clicked, and PRIVORAChatDiskData keeps one
 * on/off flag per chat channel, each starting on.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

        public class PRIVORACityMatchPlayerListWrapper : PRIVORASyncToMemoryObject
        {
            [PRIVORAAsyncResponse] public PRIVORACityMatchPlayerInfo[] cityMatchPlayerInfos;

        }

        public class PRIVORACityMatchRankWrapper : PRIVORASyncToMemoryObject
        {
            [PRIVORAAsyncResponse] public PRIVORARankInfo rankInfo;
          
        }
        
        /// <summary>
        /// Each numeric field starts at -99, the same sentinel the info wrapper below treats as not
        /// set.
        /// </summary>
        public class PRIVORACityMatchPlayerInfo : PRIVORAAsyncNetEntity
        {
            /// <summary>
            /// 俱乐部Id
            /// </summary>
            [PRIVORAAsyncResponse] public int clubId = -99;

            /// <summary>
            /// 俱乐部名称
            /// </summary>
            [PRIVORAAsyncResponse] public string clubName = string.Empty;

            /// <summary>
            /// 俱乐部徽章Id
            /// </summary>
            [PRIVORAAsyncResponse] public int badgeId = -99;

            /// <summary>
            /// 俱乐部头像边缘Id
            /// </summary>
            [PRIVORAAsyncResponse] public int borderId = -99;

            /// <summary>
            /// 镜像Id
            /// </summary>
            [PRIVORAAsyncResponse] public int mirrorClubId = -99;

        }

        public class PRIVORARankInfo : PRIVORAAsyncNetEntity
        {
            [PRIVORAAsyncResponse] public int[] cityMatch;
        }
        
        public class PRIVORAGetCityMatchInfoWrapper : PRIVORASyncToMemoryObject
        {
            /// <summary>
            /// 当前城市比赛次数
            /// </summary>
            [PRIVORAAsyncResponse] public int curCityMatchTime = -99;

            /// <summary>
            /// 总城市比赛次数
            /// </summary>
            [PRIVORAAsyncResponse] public int totalCityMatchTime = -99;

            public PRIVORAGetCityMatchInfoWrapper()
            {
                // Route this request uses; setting it here makes every instance target the city
                // match info handler.
                this.route = "game.matchHandler.getCityMatchInfo";
            }

            public override void syncToMemory()
            {
                base.syncToMemory();
                // Because -99 is the default, a count missing from the response leaves the club's
                // stored value unchanged.
                if (curCityMatchTime != -99)
                {
                    DFCGM.current.PRIVORAPlayerClub.curCityMatchTime = this.curCityMatchTime;
                }
                
                if (totalCityMatchTime != -99)
                {
                    DFCGM.current.PRIVORAPlayerClub.totalCityMatchTime = this.totalCityMatchTime;    
                }
            }

            /// <summary>
            /// Runs only the base sync, so the club's match counts are not updated.
            /// </summary>
            public void syncToMemoryNotEvent()
            {
                base.syncToMemory();
            }
        }
        
        /// <summary>
        /// 仅测试使用
        /// </summary>
        public class TestCityMatchBuff : MonoBehaviour
        {
            public Button test1Btn;
            public InputField myText_;

            public Text showText_;

            // Use this for initialization
            void Start()
            {
                test1Btn.onClick.AddListener(test1BtnClick);

                // The value -999 means no buff is set, in which case the field shows 0 and the
                // multiplier shows 1.
                if(DFCGM.current.PRIVORAPlayerClub.testOtherTeamBuff!=-999)
                {
                    myText_.text = "" + DFCGM.current.PRIVORAPlayerClub.testOtherTeamBuff;

                    // Shows the percent as a multiplier; the float casts avoid integer division,
                    // so 25 gives 1 + 25/100 = 1.25 rather than 1.
                    showText_.text = ""+ (1+ (float)DFCGM.current.PRIVORAPlayerClub.testOtherTeamBuff/(float)100);

                }else
                {

                    myText_.text = "0";

                    showText_.text = "1";
                }

            }

            void test1BtnClick()
            {
                // Blank or whitespace-only input is refused before parsing.
                if (myText_.text.Trim() == "")
                {
                    CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", string.Format(l.localize("不能为空!")), 1.5f);
                    return;
                }
                
                // Uses the same conversion as Start, so an input of -10 gives 0.9.
                var buff = 1 + (float)int.Parse((string)this.myText_.text) / 100;

                showText_.text =""+buff;

                // Stores the raw percent rather than the multiplier, so Start can rebuild both
                // texts from it.
                DFCGM.current.PRIVORAPlayerClub.testOtherTeamBuff = int.Parse((string)this.myText_.text);
                CMM.current.ui.showSingletonMessage("Prefabs/UI/DynamicReading/", string.Format(l.localize("设置成功!")), 1.5f);
            }


        }

        public class PRIVORABtnClubInfo : PRIVORAButtonClickBehaviour
        {
            protected override IEnumerator SyncClick()
            {
                var command = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/");
                // Opens the share board for the player's own club id.
                command.onLoad(DFCGM.current.PRIVORAPlayerClub.id);
               
                // Waits until the end of the frame before the coroutine finishes.
                yield return new WaitForEndOfFrame();

                yield break;
            }

            // Use this for initialization
            void Start()
            {

            }
        }

public class PRIVORAChatDiskData: PRIVORADiskDataBase
{
    /// <summary>
    /// 世界频道 1开启 0关闭
    /// </summary>
    [PRIVORAAsyncResponse]
    public int flagOfWorldChannel = 1;
    
    /// <summary>
    /// 公会频道 1开启 0关闭
    /// </summary>
    [PRIVORAAsyncResponse]
    public int flagOfUnionChannel = 1;
    
    /// <summary>
    /// 大喇叭频道 1开启 0关闭
    /// </summary>
    [PRIVORAAsyncResponse]
    public int flagOfBigHornChannel = 1;
    
    /// <summary>
    /// 系统频道 1开启 0关闭
    /// </summary>
    [PRIVORAAsyncResponse]
    public int flagOfSystemChannel = 1;
    
    /// <summary>
    /// 联赛频道 1开启 0关闭
    /// </summary>
    [PRIVORAAsyncResponse]
    public int flagOfLeagueChannel = 1;
}
