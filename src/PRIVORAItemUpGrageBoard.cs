using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade board of a bag item: a core game prop or skill book with an upgradeId. It shows the
/// item, the item it upgrades into, the configured success chance and the upgrade gems the club
/// holds.
/// </summary>
public class PRIVORAItemUpGrageBoard : MonoBehaviour
{
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Text itemName_;
    [SerializeField]
    protected Image upgradeAvatar_;
    [SerializeField]
    protected Text upgradeName_;
    [SerializeField]
    protected Text desc_;
    [SerializeField]
    protected Text gems_;
    [SerializeField]
    protected Button closeBtn;

    void Start()
    {
        closeBtn.onClick.AddListener(closeClick);
    }

    public void loadData(PRIVORAItem item)
    {
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        itemName_.text = item.name;

        PRIVORAItem upgrade = null;
        int probability = 0;
        if (item.type == PRIVORAClassType.PRIVORACoreGameProp)
        {
            PRIVORACoreGameProp prop = (PRIVORACoreGameProp)item;
            upgrade = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(prop.upgradeId);
            probability = prop.probability;
        }
        else if (item.type == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            PRIVORACoreGameSkillBook book = (PRIVORACoreGameSkillBook)item;
            upgrade = PRIVORAEntityFactory.create<PRIVORACoreGameSkillBook>(book.upgradeId);
            probability = book.probability;
        }
        if (upgrade != null)
        {
            upgradeAvatar_.sprite = CMM.current.ui.createSprite(upgrade.type, upgrade.resId);
            upgradeName_.text = upgrade.name;
        }
        // A probability of 0 stands for a sure upgrade.
        desc_.text = string.Format(DFCI.DFClocalize("升级成功几率为{0}%"), probability > 0 ? probability : 100);
        gems_.text = DFCGM.current.PRIVORAPlayerClub.getUpGrageItem().ToString();
    }

    public void closeClick()
    {
        transform.PRIVORAClose();
    }
}
