/*
 * Lists the tower buffs for a stage. LoadData clears the content, keeps the buff table rows whose
 * id appears in buffs, and creates one PRIVORATowerBuffItem per row in ContentTrans_, all sharing
 * togGroup_. Each item is given this board's transform so it can close the board after a purchase,
 * along with stepId and canBuy. The empty tip shows only when buffs is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATowerBuffBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected Transform ContentTrans_;
    [SerializeField]
    protected GameObject tip;
    [SerializeField]
    protected ToggleGroup togGroup_;

    public void LoadData(string title, int[] buffs, int stepId, bool canBuy = false)
    {
        title_.text = title;
        ContentTrans_.PRIVORARemoveAllChildren();
        if (buffs != null && buffs.Length != 0)
        {
            PRIVORATowerBuff[] towerBuffAll = PRIVORAEntityFactory.createBySource<PRIVORATowerBuff>();
            List<PRIVORATowerBuff> towerBuffList = new List<PRIVORATowerBuff>();
            if (towerBuffAll != null)
            {
                for (int i = 0, n = towerBuffAll.Length; i < n; i++)
                {
                    // Items follow table order, not the order of buffs. Ids missing from the table
                    // are dropped, and a duplicate id in buffs still adds its row only once.
                    for (int j = 0, m = buffs.Length; j < m; j++)
                    {
                        if (towerBuffAll[i].id == buffs[j])
                        {
                            towerBuffList.Add(towerBuffAll[i]);
                            break;
                        }
                    }
                }
            }
            for (int i = 0, n = towerBuffList.Count; i < n; i++)
            {
                CMM.current.ui.show<PRIVORATowerBuffItem>("Prefabs/UI/Hotspot/Tower/", ContentTrans_).OnLoad(transform, towerBuffList[i], stepId, togGroup_, canBuy);
            }
        }
        tip.SetActive(buffs == null || buffs.Length == 0);
    }
}
