/*
 * Rolls a column of SlotItems and stops it on a chosen item. roll starts rollItem, which each step
 * waits one frame and then rotates the items array by one. It snaps the first item to the last
 * slot, tweens every item to its new index, and then waits 0.08 seconds. stop records a target
 * index_. Once the item at array position 3 has that index_, a last pass tweens every item with
 * the bounce and the coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
//小球滚动层
public class SlotLine : MonoBehaviour
{
    public int idx;
    /// <summary>
    /// 小球
    /// </summary>
    [SerializeField]
    public SlotItem[] items;
    public int curItemNum;
    private int stopItemNum_;
    private bool isRoll;
    private bool isStop;

    public void onEnter()
    {
        isStop = false;
    }

    /// <summary>
    /// 滚动显示
    /// </summary>
    public void roll()
    {
        isRoll = true;
        isStop = false;
        // This keeps a second roll call from running two rotation loops on the same array.
        StopAllCoroutines();
        StartCoroutine(rollItem());
    }

    public void stop(int stopItemNum)
    {
        stopItemNum_ = stopItemNum;
        // isRoll stays true so tweens stay linear until the target reaches position 3.
        isRoll = true;
        isStop = true;

    }
    /// <summary>
    /// 滚动 
    /// </summary>
    /// <returns></returns>
    IEnumerator rollItem()
    {
        while (true)
        {
            yield return null;
            int itemCounts = items.Length;
            List<SlotItem> list = new List<SlotItem>();
            int loopNum = items.Length;
            for (int i = 1; i < loopNum; i++)
            {
                //复制除第一个小球之外的所有小球
                list.Add(items[i]);
            }
            for (int i = 0; i < 1; i++)
            {
                //将第一个小球移动到列表的最后一位
                list.Add(items[i]);
                // itemCounts equals items.Length here, so the wrapped item snaps to the last
                // slot's position without animating across the column.
                items[i].MoveTo(itemCounts++);
            }
            items = list.ToArray();
            if (isStop == false)
            {
                for (int i = 0; i < loopNum; i++)
                {
                    items[i].TweenMoveTo(i, isRoll);
                    //将滚动列表的第4个item绑定当前item
                    if (i == 3)
                        curItemNum = items[i].index_;
                }
            }
            else
            {
                for (int i = 0; i < loopNum; i++)
                {
                    // Position 3 is read before tweening, so the check below sees the item that
                    // has just moved into that slot.
                    if (i == 3)
                        curItemNum = items[i].index_;
                    items[i].TweenMoveTo(i, isRoll);
                }

                //滚动出目标结果
                if (curItemNum == stopItemNum_)
                {
                    // With isRoll false every item gets the bounce tween; if stopItemNum_ never
                    // reaches position 3, the loop keeps rolling.
                    isRoll = false;
                    for (int i = 0; i < loopNum; i++)
                    {
                        items[i].TweenMoveTo(i, isRoll);
                    }
                    StopAllCoroutines();
                }
                

            }
            yield return new WaitForSeconds(0.08f);
        }
       
    }


}
