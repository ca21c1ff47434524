/*
 * Shows the official QQ group number and the group's redeem reward items, and lets the player
 * claim the reward or open the group. On Start the reward items from the player club fill the
 * serialized display slots in order, each marked received when the redeem state is 1. A click
 * plays a sound, then either submits the claim to the server (state 0) or opens the group and
 * closes the board. A successful submission saves the response, refreshes a parent task board,
 * then opens the group the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PRIVORAAddOfficialQQGroupBoard : PRIVORAMaskBehaviour
{
        [SerializeField]
        private Text groupNum_;

        [SerializeField]
        private RectTransform reward_;

        [SerializeField]
        private Button btnEnter_;

        [SerializeField]
        private PRIVORADisplayItem[] privoRaDisplayItems;
        /// <summary>
        /// Guards SubmitQQgroupTask against overlapping runs; it is set on entry and cleared on
        /// server error or completion.
        /// </summary>
        private bool isExe;
        private void Start()
        {
                btnEnter_.onClick.AddListener(OnGotoClick);
                groupNum_.text = "官方QQ群：" + DFCGM.current.configData.officialQQ;
                if (DFCGM.current.PRIVORAPlayerClub.qqGroupRedeemItemGroupStr != null)
                {
                        var itemArr = DFCGM.current.PRIVORAPlayerClub.qqGroupRedeemItemGroupStr.groupItems;
                        if (itemArr != null)
                        {
                                for (int j = 0, jmax = itemArr.Length; j < jmax; j++)
                                {
                                        // Items beyond the number of display slots are skipped, so
                                        // 5 reward items with 3 slots show only the first 3.
                                        if (privoRaDisplayItems != null && j < privoRaDisplayItems.Length)
                                        {
                                                var item = privoRaDisplayItems[j];
                                                item.loadData(itemArr[j]);
                                                item.ShowQualityAvatar((int)PRIVORAItemQuality.Gold);
                                                item.ChangeName();
                                                item.isRecive(DFCGM.current.PRIVORAPlayerClub.qqGroupRedeemGetState == 1);
                                        }
                                }
                        }
                }
        }

        private void OnGotoClick()
        {
                CMM.current.playSoundEffect("Audio/hitButton");
                // Only state 0 sends the claim; any other value opens the group directly without a
                // server call.
                if (DFCGM.current.PRIVORAPlayerClub.qqGroupRedeemGetState == 0)
                {
                        StartCoroutine(SubmitQQgroupTask());
                }
                else
                {
                        if (DFCGM.current.configData.officialQQ != null)
                        {
                                CCSDKManager.current.addQQGroup(DFCGM.current.configData.officialQQ);
                                transform.PRIVORAClose();
                        }
                }
        }

        protected IEnumerator SubmitQQgroupTask()
        {
                // A click while a request is still pending returns at once instead of sending a
                // second request.
                if (isExe)
                {
                        yield break;
                }
                isExe = true;
                PRIVORAAddQQgroupTaskWrapper wrapper = new PRIVORAAddQQgroupTaskWrapper();
                yield return StartCoroutine(wrapper.sync());
                if (wrapper.hasServerError)
                {
                        // Cleared here so the player can retry after a failed request; the board
                        // stays open.
                        isExe = false;
                        yield break;
                }
                wrapper.syncToMemory();
                // The task board is optional; without one above this object, only the memory sync
                // happens.
                PRIVORATaskBoard taskBoard = GetComponentInParent<PRIVORATaskBoard>();
                if (taskBoard != null)
                {
                        taskBoard.getTaskDailyAwardData();
                }
                if (DFCGM.current.configData.officialQQ != null)
                {
                        CCSDKManager.current.addQQGroup(DFCGM.current.configData.officialQQ);
                        transform.PRIVORAClose();
                }
                isExe = false;
        }
}
