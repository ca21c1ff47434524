/*
 * Builds SweepRewardItem children under this transform, either from an ItemGroup whose duplicate
 * entries are merged first, or from a badge id array shown entry by entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SweepRewardItemContent : CCMaskBehaviour
{
    #region 扩展方法

    [IFix.Core.IDTag(0)]
    public IEnumerator loadData(ItemGroup itemGroup)
    {
        List<ItemGroupItem> resultItemGroupList = new List<ItemGroupItem>();
        // Keys join the type name and id with '_', so entries of equal type and id add up; e.g.
        // numbers 3 and 2 merge into one item of 5.
        Dictionary<string, int> resultDic = new Dictionary<string, int>();
        // A null groupItems leaves the dictionary empty, so no children are created.
        if (itemGroup.groupItems != null)
        {
            for (int i = 0, n = itemGroup.groupItems.Length; i < n; i++)
            {
                int recordId = itemGroup.groupItems[i].id;
                ClassType recordType = itemGroup.groupItems[i].type;
                string recordKey = recordType.ToString()+"_"+recordId.ToString();

                if (!resultDic.ContainsKey(recordKey))
                {
                    resultDic.Add(recordKey, itemGroup.groupItems[i].number);
                }
                else
                {
                    int recordNum = itemGroup.groupItems[i].number + resultDic[recordKey];
                    resultDic[recordKey] = recordNum;
                }
            }
        }
        foreach (var item in resultDic)
        {
            string[] keyArr = item.Key.Split(new char[] { '_' });
            int value= item.Value;
            ItemGroupItem recordResultItemGroup = new ItemGroupItem();
            // Each key is split back into its enum name and id to rebuild the merged item.
            recordResultItemGroup.type = (ClassType)System.Enum.Parse(typeof(ClassType), keyArr[0]);
            recordResultItemGroup.id = System.Convert.ToInt32(keyArr[1]);
            recordResultItemGroup.number = value;
            resultItemGroupList.Add(recordResultItemGroup);
        }
        ItemGroupItem[] resultItemGroupArr = resultItemGroupList.ToArray();
        //调整parent 显示道具
        for (int t = 0, len = resultItemGroupArr.Length; t < len; t++)
        {
            SweepRewardItem sweepRewardItem = CMM.current.ui.show<SweepRewardItem>(transform);
            // Each item's own loading coroutine finishes before the next item is created.
            yield return StartCoroutine(sweepRewardItem.loadData(resultItemGroupArr[t]));

        }
    }

    [IFix.Core.IDTag(1)]
    public void loadData(int[] badges)
    {
        // Badge entries are neither merged nor waited on.
        for (int i = 0, n = badges.Length; i < n; i++)
        {
            SweepRewardItem sweepRewardItem = CMM.current.ui.show<SweepRewardItem>(transform);
            sweepRewardItem.loadData(badges[i]);
        }
    }

    #endregion
}
