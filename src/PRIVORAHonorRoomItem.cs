/*
 * Builds one honor-hall level. It sets the level's cup sprite, lists that level's honor rooms by
 * order, pads the list to at least nine slots, and gives each slot the player's matching cup if
 * there is one. A coroutine creates one slot per frame. It then moves the child scroll to the
 * first cup with unclaimed rewards, or else to the last owned one, and shows the total cup count.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class PRIVORAHonorRoomItem : MonoBehaviour
{
    [SerializeField] Text countText_;
    [SerializeField] Text matchText_;
    [SerializeField] Image cupImage_;
    [SerializeField] RectTransform conter_;
    /// <param name="level">荣耀殿堂_荣耀奖杯Id</param>
    /// <param name="honorCups">玩家拥有的荣耀奖杯</param>
    /// <param name="canClick">是否可以点击。自己的为可以</param>

    public void onLoad(int level, PRIVORAAsyncHonorRoom[] honorCups, bool canClick, UnityEngine.UI.ScrollRect rect)
    {
        StartCoroutine(IELoad(level, honorCups, canClick, rect));
    }

    /// <summary>
    /// Example: 4 rooms, cups matching room 1 (number 2, received 2) and room 3 (number 3, received
    /// 1). This gives 9 slots, first 3, count 3 and a total of 5, and slots 4 to 8 get a null room.
    /// </summary>
    private IEnumerator IELoad(int level, PRIVORAAsyncHonorRoom[] honorCups, bool canClick, UnityEngine.UI.ScrollRect rect)
    {
        cupImage_.sprite = CMM.current.ui.createSprite<PRIVORAHonorLevel>(level);

        conter_.PRIVORARemoveAllChildren();
        int allnumber = 0;

        PRIVORAHonorRoom[] rooms = PRIVORAEntityFactory.createBySource<PRIVORAHonorRoom>().Where(a => a.level == level).OrderBy(a => a.order).ToArray();

        bool isFoundRed = false;
        int count = 0;
        int first = 0;
        // Levels with fewer than nine rooms get trailing slots with a null room and no cup.
        int tmpCount = (rooms.Length >= 9) ? rooms.Length : 9;
        bool findFoch = false;

        for (int i = 0; i < tmpCount; i++)
        {
            isFoundRed = false;
            PRIVORAAsyncHonorRoom tmp = null;
            // Padding slots skip the cup search, so they never count as owned.
            if (honorCups != null && i < rooms.Length)
            {
                for (int j = 0; j < honorCups.Length; j++)
                {
                    //寻找已获得的荣耀殿堂
                    if (honorCups[j].honorTypeId == rooms[i].id)
                    {
                        // Only the first owned room with honorReceive below honorNumber sets
                        // first; later ones do not change it.
                        if (findFoch == false)
                        {
                            if (honorCups[j].honorReceive < honorCups[j].honorNumber)
                            {
                                first = i;
                                findFoch = true;
                            }
                        }

                        // Rooms are visited in order, so count ends on the index of the last owned
                        // room.
                        count = i;
                        isFoundRed = true;
                        tmp = honorCups[j];
                        allnumber += honorCups[j].honorNumber;
                        // Stopping at the first match means a duplicate cup entry for the same
                        // room adds its honorNumber to the total only once.
                        break;
                    }
                }
            }


            var item = CMM.current.ui.show<PRIVORAHonorRoomItemGroupItem>("Prefabs/UI/HonorRoom/", conter_);

            if (i >= rooms.Length)
            {
                item.onLoad(null, tmp, canClick, isFoundRed);
            }
            else
            {
                item.onLoad(rooms[i], tmp, canClick, isFoundRed);
            }
            yield return new WaitForEndOfFrame();
        }
        PRIVORANewScroll rs = GetComponentInChildren<PRIVORANewScroll>();
        // If nothing is owned, count stays 0 and the scroll targets the first slot.
        first = findFoch ? first : count;
        // setCurrentSrollValue adds this index to the scroll's stored index, and 120 is passed as
        // the view width.
        rs.setCurrentSrollValue(first, 120f);
        countText_.text = allnumber.ToString();
    }
}
