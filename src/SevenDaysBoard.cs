/*
 * Fills the seven-day reward slots under contentTrans_ from the SevenDays table and refills them
 * whenever playerClub raises a change event. The listener added in Start is removed in OnDestroy
 * only while GM and playerClub still exist.
 */
using UnityEngine;


/// <summary>
/// 七天奖励
/// </summary>
public class SevenDaysBoard : MonoBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;

    void Start()
    {
        reload();
        GM.current.playerClub.addEventListener(onDataChanged);
    }

    void OnDestroy()
    {
        if(GM.IsAlive && GM.current.playerClub != null)
        {
            GM.current.playerClub.removeEventListener(onDataChanged);
        }
    }

    void onDataChanged()
    {
        reload();
    }

    protected void reload()
	{
        var sevenDays = CCEntityFactory.createBySource<SevenDays>();

        for (int i = 0, length = contentTrans_.childCount; i < length; i++)
        {
            var item = contentTrans_.GetChild(i).GetComponent<SevenDaysItem>();
            // Slots past the number of table rows are hidden, and rows past the slot count get no
            // slot.
            if (i < sevenDays.Length)
            {
                item.loadData(sevenDays[i]);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }

}
