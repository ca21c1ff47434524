/*
 * Fills one reward row with a caption and an item display; LoadData also calls Changecount on the
 * display, while LoadDataWin leaves it as loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using SerializeField = UnityEngine.SerializeField;

public class PRIVORACityMatchRewardItem : MonoBehaviour
{
    [SerializeField] protected Text name_;

    [SerializeField] protected PRIVORADisplayItem reward_;

    public void LoadData(string name, PRIVORAItemGroupItem itemGroupItem)
    {
        name_.text = name;
        reward_.loadData(itemGroupItem,true,false);
        reward_.Changecount();
    }
    
    public void LoadDataWin(string name, PRIVORAItemGroupItem itemGroupItem)
    {
        name_.text = name;
        reward_.loadData(itemGroupItem,true,false);
    }
}
